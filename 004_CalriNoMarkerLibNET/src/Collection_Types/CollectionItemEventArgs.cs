/*
 * Carries the single item an observable list reports as added or removed.
 */
namespace CalriNo.MarkerLib.NET.Collection_Types
{
    using System;

    public class CollectionItemEventArgs<T> : EventArgs
    {
        public T Item { get; set; }

        public CollectionItemEventArgs(T item)
        {
            this.Item = item;
        }
    }
}
