/*
 * Keyed collection that raises a collection-change event and an "Item[]" property-change event for
 * each insert, removal, replacement and clear. Keys come from a caller-supplied function, which
 * GetKeyForItem invokes. AddRange sets a flag that NotifyOfChanges checks, which suppresses
 * per-item events while the range is added. The key indexer hides the base one with lenient reads
 * and replace-by-reinsert writes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace syraRio.Utils
{
    [Serializable]
    public class ObservableKeyedCollection<TKey, TItem> : KeyedCollection<TKey, TItem>,
        INotifyCollectionChanged, INotifyPropertyChanged
    {
        bool m_deferNCC;
        Func<TItem, TKey> m_keyGetter;

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableKeyedCollection(Func<TItem, TKey> keyGetter) : base()
        {
            m_keyGetter = keyGetter;
        }

        protected override TKey GetKeyForItem(TItem item)
        {
            return m_keyGetter(item);
        }

        /// <summary>
        /// A missing key yields default(TItem) rather than an exception. The setter removes then
        /// re-adds, so the value is appended and stored under the key its getter yields: with
        /// [a,b,c], setting b's key gives [a,c,b'] and raises Remove then Add.
        /// </summary>
        public new TItem this[TKey key]
        {
            get
            {
                if (Contains(key))
                    return base[key];

                return default(TItem);
            }
            set
            {
                if (Contains(key))
                    Remove(key);

                Add(value);
            }
        }

        protected override void SetItem(int index, TItem item)
        {
            // The old item is read before the base call so the Replace event can carry it.
            var oldItem = this[index];
            base.SetItem(index, item);
            NotifyOfChanges(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
        }

        protected override void InsertItem(int index, TItem item)
        {
            base.InsertItem(index, item);
            NotifyOfChanges(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            NotifyOfChanges(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal so the Remove event can report it.
            var item = this[index];
            base.RemoveItem(index);
            NotifyOfChanges(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index));
        }

        public void AddRange(IEnumerable<TItem> items)
        {
            // Per-item notifications are suppressed here; a single Add event with all the items, at
            // the index of the first, is raised afterwards. The items are listed once, so the event
            // carries the very objects added.
            var added = new List<TItem>(items);
            m_deferNCC = true;
            try
            {
                foreach (var item in added)
                    Add(item);
            }
            finally
            {
                m_deferNCC = false;
            }
            // The start index is derived after adding: with 3 existing and 2 added, Count is 5 and
            // the index is 3. If an Add throws, the flag is still reset but no event is raised.
            NotifyOfChanges(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, Count - added.Count));
        }

        protected virtual void NotifyOfChanges(NotifyCollectionChangedEventArgs e)
        {
            // While deferred, neither event fires, so listeners see only the single range event.
            if (m_deferNCC) return;
            if (CollectionChanged != null)
                CollectionChanged(this, e);

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
