/*
 * Wraps an existing ICollection<T> as a read-only view. Lookups, counting, copying and enumeration
 * pass through to the wrapped collection, while Add, Clear and Remove always throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CalriNo.MarkerLib.NET.Collection_Types
{    
    public class LECReadonlyCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Only the reference is stored, so changes made directly to the wrapped collection show up
        /// through this wrapper.
        /// </summary>
        private readonly ICollection<T> decoratedCollection;

        public LECReadonlyCollection(ICollection<T> decorated_collection) 
        {
            this.decoratedCollection = decorated_collection;
        }

        #region ICollection<T> Members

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
            return this.decoratedCollection.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.decoratedCollection.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return this.decoratedCollection.Count; }
        }

        /// <summary>
        /// Reports true whatever the wrapped collection reports, which matches the throwing
        /// mutators.
        /// </summary>
        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        #endregion


        #region IEnumerable<T> Members

        /// <summary>
        /// Hands back the wrapped collection's own enumerator, so that collection's rules about
        /// modification during enumeration apply here.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return this.decoratedCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.decoratedCollection.GetEnumerator();
        }

        #endregion

    }
}
