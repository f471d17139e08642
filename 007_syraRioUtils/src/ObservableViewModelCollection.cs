/*
 * Mirrors a model collection as view models made by a factory, keeping the same positions. The
 * constructor wraps each existing model, then subscribes to the source, which must implement
 * INotifyCollectionChanged or the cast throws. OnSourceCollectionChanged replays each source
 * change at the same indices.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;


namespace syraRio.Utils
{
    public class ObservableViewModelCollection<TViewModel, TModel> : ObservableCollection<TViewModel>
    {
        private readonly Func<TModel, TViewModel> m_viewModelFactory;

        public ObservableViewModelCollection(ICollection<TModel> source, Func<TModel, TViewModel> viewModelFactory)
        {
            m_viewModelFactory = viewModelFactory;
            foreach (var model in source)
                Add(CreateViewModel(model));

            ((INotifyCollectionChanged)source).CollectionChanged += OnSourceCollectionChanged;
        }

        protected virtual TViewModel CreateViewModel(TModel model)
        {
            return m_viewModelFactory(model);
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New view models go at consecutive indices starting from NewStartingIndex.
                    for (var i = 0; i < e.NewItems.Count; i++)
                        Insert(e.NewStartingIndex + i,
                            CreateViewModel((TModel)e.NewItems[i]));
                    break;
                case NotifyCollectionChangedAction.Move:
                    if (e.OldItems.Count == 1) Move(e.OldStartingIndex, e.NewStartingIndex);
                    else
                    {
                        // Existing view models are kept, not recreated. With OldStartingIndex 1,
                        // two items and NewStartingIndex 3, the items at 1 and 2 are copied, index
                        // 1 is removed twice, and the copies are inserted at 3 and 4 of the
                        // shortened list.
                        var items = this.Skip(e.OldStartingIndex).Take(e.OldItems.Count).ToList();
                        for (var i = 0; i < e.OldItems.Count; i++) RemoveAt(e.OldStartingIndex);
                        for (var i = 0; i < items.Count; i++) Insert(e.NewStartingIndex + i, items[i]);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // The same index is removed repeatedly because later items shift down after
                    // each removal.
                    for (var i = 0; i < e.OldItems.Count; i++) RemoveAt(e.OldStartingIndex);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Replaced models get fresh view models; the old view models are discarded.
                    for (var i = 0; i < e.OldItems.Count; i++) RemoveAt(e.OldStartingIndex);
                    for (var i = 0; i < e.NewItems.Count; i++)
                        Insert(e.NewStartingIndex + i,
                            CreateViewModel((TModel)e.NewItems[i]));
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // When the event carries no NewItems, the collection is left empty.
                    Clear();
                    if (e.NewItems != null)
                        for (var i = 0; i < e.NewItems.Count; i++)
                            Add(CreateViewModel((TModel)e.NewItems[i]));
                    break;
            }
        }
    }
}
