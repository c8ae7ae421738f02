/*
 * Carries the old and new item of a replacement, each readable and settable after construction.
 */
using System;

namespace CalriNo.MarkerLib.NET.Collection_Types
{
    public class ItemChangedEventArgs<T> : EventArgs
    {
        public T OldItem { get; set; }
        public T NewItem { get; set; }

        public ItemChangedEventArgs(T oldItem, T newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }
    }
}
