using System;
using System.Collections;
using System.Collections.Generic;

namespace CalriNo.MarkerLib.NET.Collection_Types
{
    /// <summary>
    /// Derived from List&lt;T&gt; to be a fast performing IList&lt;T&gt; with added
    /// event functionality. This implementation is based on Array data types,
    /// and thus, is usually the best choice for small-medium sized lists of simple
    /// data types.
    /// </summary>
    /// <typeparam name="T">Generic to indicate this list can hold any object type.</typeparam>
    internal class ObservableList<T> : IList<T>
    {
        #region IList<T> implementation

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        /// <remarks>
        /// While getting this property has O(1) complexity, setting performs an IndexOf operation
        /// first, meaning that this part's complexity is the same as the complexity of the IndexOf
        /// operation.
        /// </remarks>
        /// <param name="index">The index of the element to get or set.</param>
        /// <returns></returns>
        public T this[int index]
        {
            // _list holds the items in order. _indices maps each item to its position, and
            // positions from _dirtyIndex onward may be stale until fixIndices runs. Items must be
            // unique and non-null because they are dictionary keys.
            get { return _list[index]; }
            set
            {
                T oldItem = _list[index];
                _list[index] = value;
                // The old key is removed and, as in Insert, the new position is left to fixIndices,
                // so an item still listed at another index (midway through a swap) cannot throw
                // once the list has been updated.
                _indices.Remove(oldItem);
                _dirtyIndex = Math.Min(_dirtyIndex, index);
                OnItemRemoved(oldItem);
                OnItemAdded(value);
            }
        }
        /// <summary>
        /// Returns the number of elements that are currently in the list.
        /// </summary>
        public int Count { get { return _list.Count; } }
        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Determines the index of a specific item in the list.
        /// </summary>
        /// <remarks>
        /// Prior to searching for the element's index, this method makes sure
        /// no "dirty" indices exist. If it finds dirty indices, it will update
        /// them (an performs in O(n), where n is the number of dirty indices).
        /// </remarks>
        /// <param name="item"></param>
        /// <returns></returns>
        public int IndexOf(T item)
        {
            // Stale positions at or after _dirtyIndex are rewritten only when a lookup needs them,
            // so a run of inserts costs a single pass.
            if (_dirtyIndex < _list.Count)
                fixIndices();

            int index;

            return _indices.TryGetValue(item, out index) ? index : -1;
        }

        /// <summary>
        /// Inserts an item to the list at the specified index.
        /// </summary>
        /// <remarks>
        /// Performs in O(n), where n is the number of objects located 
        /// between the insertion point and the end of the list.
        /// </remarks>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The object to insert into the list.</param>
        public void Insert(int index, T item)
        {
            _list.Insert(index, item);
            // Everything from the insertion point onward has shifted by one, so the dirty mark
            // moves down to at least this index. The new item enters _indices only when fixIndices
            // runs.
            _dirtyIndex = Math.Min(_dirtyIndex, index);
            OnItemAdded(item);
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            _list.InsertRange(index, collection);
            _dirtyIndex = Math.Min(_dirtyIndex, index);

            // The collection is enumerated a second time to raise events, so a single-pass source
            // produces no events.
            foreach (T item in collection)
                OnItemAdded(item);
        }

        /// <summary>
        /// Removes the element at the specified index of the list.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            var item = _list[index];
            _list.RemoveAt(index);
            // The removed item leaves _indices at once, and later positions are marked dirty.
            _indices.Remove(item);
            _dirtyIndex = Math.Min(_dirtyIndex, index); 
            OnItemRemoved(item);
        }
        /// <summary>
        /// Adds an object to the end of the list.
        /// </summary>
        /// <param name="item">The thing to add.</param>
        public void Add(T item)
        {
            // Appending shifts no other item, so the new position is written immediately and the
            // dirty mark is left alone. A duplicate item throws here, before it is put in _list.
            _indices.Add(item, _list.Count);
            _list.Add(item);
            OnItemAdded(item);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            var oldIndex = _list.Count;
            _list.AddRange(collection);
            // Range-added items are indexed lazily from the old end of the list.
            _dirtyIndex = Math.Min(_dirtyIndex, oldIndex);
            
            foreach (T item in collection)
                OnItemAdded(item);
        }

        /// <summary>
        /// Removes all elements from the list.
        /// </summary>
        public void Clear()
        {
            // A snapshot is taken so that removal events fire after the list is already empty and
            // handlers see the final state.
            var oldList = new List<T>(_list);
            _list.Clear();
            _indices.Clear();
            _dirtyIndex = int.MaxValue;
            
            foreach (var item in oldList)
                OnItemRemoved(item);
        }
        
        /// <summary>
        /// Determines if the list contains a specific item.
        /// </summary>
        /// <param name="item">The thing to find.</param>
        /// <returns>True if the list contains the given object, otherwise false.</returns>
        public bool Contains(T item)
        {
            // A linear search through the list is used instead of the index dictionary.
            return _list.Contains(item);
        }
        /// <summary>
        /// Copies the entire list to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="arrayIndex">The index at the target array, from where to start the copying.</param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Removes the first occurrence of a specific item from the list.
        /// </summary>
        /// <remarks>This method is an O(n) operation, where n is the number of objects
        /// between the beginning of the list and the found object or the end of the list.</remarks>
        /// <param name="item">The item to remove.</param>
        public bool Remove(T item)
        {
            var removed = _list.Remove(item);
            if (removed)
            {
                // The item's stored position may be stale, but it is never past its real position,
                // which only moves down after earlier removals. That makes it a safe lower bound
                // for the dirty mark.
                int oldIndex;
                _dirtyIndex = Math.Min(_dirtyIndex, _indices.TryGetValue(item, out oldIndex) ? oldIndex : 0);
                _indices.Remove(item);
                OnItemRemoved(item);
            }
            return removed;
        }

        #endregion

        #region IEnumerable<T> Members

        /// <summary>
        /// Returns an enumerator to iterate over the list's items.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region Private members

        List<T>                 _list = new List<T>();
        Dictionary<T, int>      _indices = new Dictionary<T, int>();
        /// <summary>
        /// int.MaxValue means every entry in _indices is up to date.
        /// </summary>
        int                     _dirtyIndex = int.MaxValue;

        /// <summary>
        /// Based on the dirty indices variable - _dirtyIndex, 
        /// iterates the list from that index and updates the indices
        /// in the _indices dictionary.
        /// </summary>
        private void fixIndices()
        {
            for (var i = _dirtyIndex; i < _list.Count; ++i)
                _indices[_list[i]] = i;

            // After the pass, all positions are current again.
            _dirtyIndex = int.MaxValue;
        }

        #endregion

        #region Events

        /// <summary>
        /// Notifies that an item has been added.
        /// </summary>
        public event EventHandler<CollectionItemEventArgs<T>> ItemAdded;
        /// <summary>
        /// Notifies that an item has been removed.
        /// </summary>
        public event EventHandler<CollectionItemEventArgs<T>> ItemRemoved;

        private void OnItemAdded(T value)
        {
            // Handlers run synchronously, after the list has already changed.
            if (ItemAdded != null)
                ItemAdded(this, new CollectionItemEventArgs<T>(value));
        }

        private void OnItemRemoved(T value)
        {
            if (ItemRemoved != null)
                ItemRemoved(this, new CollectionItemEventArgs<T>(value));
        }

        #endregion
    }
}
