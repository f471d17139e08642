/*
 * Presents a keyed view over a source collection in which a missing key still yields an object.
 * Enumeration covers only the source, so a shadow object stays invisible until it changes and
 * moves into the source. Source change events are re-raised with the view as sender, along with
 * "Item[]". Each read of a missing key creates and subscribes a separate shadow object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace syraRio.Utils
{
    /// <summary>
    /// SKOCV
    ///    - if the object for key exists in the source then return it;							
    ///    - else create a new object through the item factory
    ///       - on its first property change it is unsubscribed and added to the source
    ///       - return the new object
    /// 
    ///SourceChanged
    ///   - forward the change notification
    /// </summary>
    public class ShadowedKeyedObservableCollectionView<TKey, TItem> : IEnumerable<TItem>, INotifyCollectionChanged,
        INotifyPropertyChanged where TItem : INotifyPropertyChanged
    {
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event PropertyChangedEventHandler PropertyChanged;

        Func<TKey, TItem> m_itemFactory;
        Func<ICollection<TItem>, TKey, TItem> m_itemGetter;
        ICollection<TItem> m_source;
        /// <summary>
        /// Holds shadows that have been created but have not yet changed.
        /// </summary>
        HashSet<object> m_shadowItems = new HashSet<object>();

        public ShadowedKeyedObservableCollectionView(ICollection<TItem> source, Func<TKey, TItem> itemFactory, Func<ICollection<TItem>, TKey, TItem> itemGetter)
        {
            m_itemFactory = itemFactory;
            m_itemGetter = itemGetter;

            m_source = source;
            ((INotifyCollectionChanged)source).CollectionChanged += OnSourceCollectionChanged;
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Item[]"));
        }

        public TItem this[TKey key]
        {
            get
            {
                // The getter decides how a key is matched in the source; a null result means no
                // match.
                var item = m_itemGetter(m_source, key);
                if (item == null)
                {
                    item = m_itemFactory(key);
                    item.PropertyChanged += AddItemOnChange;
                    m_shadowItems.Add(item);
                }

                return item;
            }
        }

        private void AddItemOnChange(object sender, PropertyChangedEventArgs e)
        {
            (sender as INotifyPropertyChanged).PropertyChanged -= AddItemOnChange;
            m_shadowItems.Remove((TItem)sender);
            // Adding to the source raises the source's change event, which this view forwards to
            // its own listeners.
            m_source.Add((TItem)sender);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            // Shadows are not enumerated.
            return m_source.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
