/*
 * Keeps an ordered list of model items and ties each item's parent to its membership. Insert and
 * Add, the indexer setter, RemoveAt and Clear call SetParent on items that implement IOwnership as
 * the inner List<T> changes, and Remove goes through RemoveAt. Every change raises
 * CollectionChanged with Add, Remove, Replace or Reset, and changes of size also raise
 * PropertyChanged for Count. The list is itself an IOwnership and an IParentHood, so its items see
 * it as their parent, while its own parent is the element that holds it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Renmevik.Library.Base
{
    /// <summary>
    /// The list base of the model's collections. The list owns its items: an item that accepts an
    /// owner (IOwnership) gets the list as parent when it is added, and none when it is removed.
    /// When an item refuses the change (SetParent throws), the list is left unchanged. The list
    /// itself has a parent, the element that holds it.
    /// </summary>
    public class ListWithOwnership<T> : IList<T>, System.Collections.ICollection, IOwnership, IParentHood, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Holds the items, and every read goes straight to it; only this class changes it, so
        /// every write passes through Own or Release.
        /// </summary>
        private readonly List<T> m_items = new List<T>();
        private IParentHood m_parent;

        public ListWithOwnership()
        {
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        #region Ownership

        public IParentHood Parent
        {
            get { return m_parent; }
        }

        /// <summary>
        /// A list changes owner only through null: attaching a list that has a parent throws.
        /// </summary>
        public void SetParent(IParentHood parent)
        {
            // Example: a list held by A throws on SetParent(B), while SetParent(null) followed by
            // SetParent(B) succeeds. Passing the same parent again also throws.
            if (parent != null && m_parent != null)
            {
                throw new LibraryCoreBaseException(LibraryCoreBaseException.ErrorCodes.ERR_CANNOT_CHANGE_PARENT);
            }
            m_parent = parent;
        }

        #endregion

        #region IList<T>

        public int Count
        {
            get { return m_items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get
            {
                return m_items[index];
            }
            // The old item is released before the new one is owned; the size does not change, so
            // only a Replace event is raised.
            set
            {
                T old = m_items[index];
                Release(old);
                Own(value);
                m_items[index] = value;
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index));
            }
        }

        public void Add(T item)
        {
            // Appending is an insert at the current count, so it shares the ownership step and
            // both events.
            Insert(m_items.Count, item);
        }

        public void Insert(int index, T item)
        {
            // Owning first means that an item whose SetParent throws is never stored and no event
            // is raised.
            Own(item);
            m_items.Insert(index, item);
            OnPropertyChanged("Count");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        public bool Remove(T item)
        {
            // Only the first equal item is removed; a missing item returns false and raises no
            // event.
            int index = m_items.IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void RemoveAt(int index)
        {
            T item = m_items[index];
            // The item is released before it is removed, so one that refuses to lose its parent
            // stays in the list.
            Release(item);
            m_items.RemoveAt(index);
            OnPropertyChanged("Count");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public void Clear()
        {
            // Items are released one by one; one that refuses stays, with those after it.
            while (m_items.Count > 0)
            {
                Release(m_items[0]);
                m_items.RemoveAt(0);
            }
            // Raised once for the whole clear, even when the list was already empty.
            OnPropertyChanged("Count");
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        public int IndexOf(T item)
        {
            return m_items.IndexOf(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            m_items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Reorders the items in place without touching their parents; the size does not change, so
        /// only Reset is raised.
        /// </summary>
        public void Sort(IComparer<T> comparer)
        {
            m_items.Sort(comparer);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        #region ICollection

        void System.Collections.ICollection.CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)m_items).CopyTo(array, index);
        }

        bool System.Collections.ICollection.IsSynchronized
        {
            get { return false; }
        }

        object System.Collections.ICollection.SyncRoot
        {
            get { return ((System.Collections.ICollection)m_items).SyncRoot; }
        }

        #endregion

        private void Own(T item)
        {
            // Items that do not implement IOwnership, and null items, are stored without a parent
            // link.
            IOwnership owned = item as IOwnership;
            if (owned != null)
            {
                owned.SetParent(this);
            }
        }

        private void Release(T item)
        {
            IOwnership owned = item as IOwnership;
            if (owned != null)
            {
                owned.SetParent(null);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first keeps a handler that is removed on another thread from
            // turning it null between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventHandler handler = CollectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
