/*
 * Presents an existing ICollection<T> as a read-only view. Count, Contains, CopyTo and both
 * enumerators pass straight through to the wrapped collection, while Add, Clear and Remove throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalriNo.MarkerLib.NET.Collection_Types
{
    public class LECReadonlyCollection<T> : ICollection<T>
    {
        private readonly ICollection<T> decoratedCollection;

        public LECReadonlyCollection(ICollection<T> decorated_collection)
        {
            // Only the reference is stored, so changes made through any other holder of the inner
            // collection show up in this view.
            decoratedCollection = decorated_collection;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return decoratedCollection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return decoratedCollection.GetEnumerator();
        }

        public void Add(T item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public bool Contains(T item)
        {
            return decoratedCollection.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            decoratedCollection.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        public int Count
        {
            get { return decoratedCollection.Count; }
        }

        public bool IsReadOnly
        {
            // Reports true whatever the inner collection's own setting, in line with the mutators
            // that always throw.
            get { return true; }
        }
    }
}
