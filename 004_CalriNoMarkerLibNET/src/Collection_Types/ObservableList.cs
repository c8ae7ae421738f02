/*
 * Wraps a List<T> as an IList<T> that raises ItemAdded and ItemRemoved for changes and answers
 * IndexOf from a dictionary of item positions. Rather than renumbering that dictionary on every
 * insert or removal, mutators record in _dirtyIndex the lowest position whose entry may be stale.
 * IndexOf and Remove then call fixIndices to rewrite entries from that position to the end before
 * reading them. The dictionary is keyed by item, so an item can hold only one position entry.
 * Events are raised after the list itself has changed.
 */
namespace CalriNo.MarkerLib.NET.Collection_Types
{
    using System;
    using System.Collections.Generic;

    internal class ObservableList<T> : System.Collections.Generic.IList<T>
    {

        private List<T> _list = new List<T>();
        /// <summary>
        /// Maps each item to its position; entries at or after _dirtyIndex may be out of date until
        /// fixIndices runs.
        /// </summary>
        private Dictionary<T, int> _indices = new Dictionary<T, int>();

        /// <summary>
        /// Lowest list position whose dictionary entry may be stale; int.MaxValue means every entry
        /// is current.
        /// </summary>
        private int _dirtyIndex = int.MaxValue;

        public event EventHandler<CollectionItemEventArgs<T>> ItemAdded;
        public event EventHandler<CollectionItemEventArgs<T>> ItemRemoved;

        public T this[int index]
        {
            get
            {
                return this._list[index];
            }

            set
            {
                T old = _list[index];
                this._list[index] = value;
                this._indices.Remove(old);
                // As in Insert, the new value's position is left to fixIndices, so a value still
                // listed elsewhere (midway through a swap) cannot throw once the list is assigned.
                this._dirtyIndex = Math.Min(this._dirtyIndex, index);
                this.OnItemRemoved(old);
                this.OnItemAdded(value);
            }
        }

        public int Count
        {
            get { return this._list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(T item)
        {
            // Stale positions are refreshed before the lookup. For example, Insert(1, x) into [a,
            // b, c] sets _dirtyIndex to 1, and fixIndices then writes x to 1, b to 2 and c to 3.
            if (this._dirtyIndex < this._list.Count)
            {
                this.fixIndices();
            }

            int index;
            if (!this._indices.TryGetValue(item, out index))
            {
                return -1;
            }

            return index;
        }

        public void Insert(int index, T item)
        {
            this._list.Insert(index, item);
            this._dirtyIndex = Math.Min(this._dirtyIndex, index);
            this.OnItemAdded(item);
        }

        public void InsertRange(int index, IEnumerable<T> collection)
        {
            // The collection is enumerated twice, once here and once to raise events, so it must
            // yield the same items both times.
            this._list.InsertRange(index, collection);
            this._dirtyIndex = Math.Min(this._dirtyIndex, index);

            foreach (T item in collection)
            {
                this.OnItemAdded(item);
            }
        }

        public void RemoveAt(int index)
        {
            T item = this._list[index];
            this._list.RemoveAt(index);
            this._indices.Remove(item);
            // Entries after the removed position now point one too high; lowering _dirtyIndex
            // makes the next lookup renumber them.
            this._dirtyIndex = Math.Min(this._dirtyIndex, index);
            this.OnItemRemoved(item);
        }

        public void Add(T item)
        {
            // A duplicate item throws here, before it is added to the list.
            this._indices.Add(item, this._list.Count);
            this._list.Add(item);
            this.OnItemAdded(item);
        }

        public void AddRange(IEnumerable<T> collection)
        {
            // Position of the first appended item, where dictionary entries begin to be missing.
            int index = this._list.Count;
            this._list.AddRange(collection);
            this._dirtyIndex = Math.Min(this._dirtyIndex, index);

            foreach (T item in collection)
            {
                this.OnItemAdded(item);
            }
        }

        public void Clear()
        {
            // Snapshot taken before clearing so ItemRemoved can still be raised for every former
            // item.
            IList<T> allItems = new List<T>(this._list);
            this._list.Clear();
            this._indices.Clear();
            // With the dictionary empty no entry can be stale, so the dirty mark resets.
            this._dirtyIndex = int.MaxValue;

            foreach (T item in allItems)
            {
                this.OnItemRemoved(item);
            }
        }

        public bool Contains(T item)
        {
            // Scans the list itself, so the answer does not depend on dictionary entries being
            // current.
            return this._list.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex) { this._list.CopyTo(array, arrayIndex); }

        public bool Remove(T item)
        {
            // Indices must be current first, because the removed item's former position is read
            // from the dictionary below.
            if (this._dirtyIndex < this._list.Count)
            {
                this.fixIndices();
            }

            bool removed = this._list.Remove(item);

            if (removed)
            {
                // Later items have shifted down by one, so renumbering starts at the position the
                // removed item held.
                this._dirtyIndex = Math.Min(this._dirtyIndex, this._indices[item]);
                this._indices.Remove(item);
                this.OnItemRemoved(item);
            }

            return removed;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this._list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._list.GetEnumerator();
        }

        private void fixIndices()
        {
            // Only positions from the dirty mark onward are rewritten; entries below it are
            // already correct.
            for (int i = this._dirtyIndex; i < this._list.Count; i++)
            {
                this._indices[this._list[i]] = i;
            }

            this._dirtyIndex = int.MaxValue;
        }

        private void OnItemAdded(T value)
        {
            // Handlers run synchronously with this list as sender, before the mutating method
            // returns.
            if (this.ItemAdded != null)
            {
                this.ItemAdded(this, new CollectionItemEventArgs<T>(value));
            }
        }

        private void OnItemRemoved(T value)
        {
            if (this.ItemRemoved != null)
            {
                this.ItemRemoved(this, new CollectionItemEventArgs<T>(value));
            }
        }
    }
    
    
}
