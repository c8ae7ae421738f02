using System;

namespace CalriNo.MarkerLib.NET.Collection_Types
{
    /// <summary>
    /// Provides strongly typed item information for collection events
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CollectionItemEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets or sets the event item
        /// </summary>
        public T Item { get; set; }

        /// <summary>
        /// Creates a new CollectionItemEventArgs
        /// </summary>
        /// <param name="item"></param>
        public CollectionItemEventArgs(T item)
        {
            // The item is stored as given and may be null for reference types.
            Item = item;
        }
    }
}
