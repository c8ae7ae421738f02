/*
 * Carries an item's previous and replacement values for a change notification; both properties
 * stay writable after construction.
 */
namespace CalriNo.MarkerLib.NET.Collection_Types
{
    using System;

    public class ItemChangedEventArgs<T> : EventArgs
    {
        public T OldItem { get; set; }

        public T NewItem { get; set; }

        public ItemChangedEventArgs(T oldItem, T newItem)
        {
            this.OldItem = oldItem;
            this.NewItem = newItem;
        }
    }
}
