/*
 * A read-only list for item controls that loads lazily, one page at a time, through an
 * IItemsProvider. Count starts a background FetchCount and reports 0 until it finishes. The
 * indexer returns default(T) for items on a page not yet loaded, and the first such access queues
 * a FetchRange for the whole page. When any fetch finishes, its result is stored on the caller's
 * synchronization context and a Reset CollectionChanged is raised, so bound controls read again
 * and now get real items. Write operations throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Client.Modules.Components.ItemsProvider
{
    /// <summary>
    /// 按页异步加载的只读集合：先报数量，再按访问到的页取数据，取到后通知刷新
    /// </summary>
    public class AsyncVirtualizingCollection<T> : IList<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Loaded pages keyed by page number; a page is never refetched once stored.
        /// </summary>
        private readonly Dictionary<int, IList<T>> pages = new Dictionary<int, IList<T>>();
        /// <summary>
        /// Pages whose fetch has been started and not yet stored; it keeps each page from being
        /// requested twice.
        /// </summary>
        private readonly HashSet<int> loadingPages = new HashSet<int>();
        /// <summary>
        /// -1 means not yet requested; 0 while the fetch runs; afterwards the provider's count.
        /// </summary>
        private int count = -1;
        private bool isLoading;

        public AsyncVirtualizingCollection(IItemsProvider<T> itemsProvider, int pageSize)
        {
            ItemsProvider = itemsProvider;
            PageSize = pageSize;
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public IItemsProvider<T> ItemsProvider { get; private set; }

        public int PageSize { get; private set; }

        public bool IsLoading
        {
            get { return isLoading; }
            private set
            {
                isLoading = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }

        public int Count
        {
            get
            {
                if (count < 0)
                {
                    // Set to 0 before starting the fetch so further reads during loading return 0
                    // and do not start another fetch.
                    count = 0;
                    Load(() => ItemsProvider.FetchCount(), result =>
                    {
                        count = result;
                        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
                    });
                    return 0;
                }
                return count;
            }
        }

        public T this[int index]
        {
            get
            {
                // With PageSize 20, index 45 is page 2, offset 5.
                int page = index / PageSize;
                int offset = index % PageSize;
                if (pages.TryGetValue(page, out IList<T> items))
                {
                    // The last page may be shorter than PageSize; an offset past its end gives
                    // default(T).
                    return offset < items.Count ? items[offset] : default(T);
                }
                // Add returns false when the page is already loading, so repeated reads of its
                // items start only one fetch.
                if (loadingPages.Add(page))
                {
                    Load(() => ItemsProvider.FetchRange(page * PageSize, PageSize), result =>
                    {
                        loadingPages.Remove(page);
                        pages[page] = result;
                    });
                }
                return default(T);
            }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// 后台取数据，完成后回到访问时的同步上下文写入结果并通知刷新
        /// </summary>
        private void Load<TResult>(Func<TResult> fetch, Action<TResult> loaded)
        {
            IsLoading = true;
            // The continuation runs on the caller's context when there is one, such as the UI
            // thread, so pages, loadingPages and the events are touched there; otherwise it uses
            // the thread pool.
            var scheduler = SynchronizationContext.Current != null ? TaskScheduler.FromCurrentSynchronizationContext() : TaskScheduler.Default;
            Task.Run(fetch).ContinueWith(task =>
            {
                loaded(task.Result);
                // Stays true while other pages are still loading.
                IsLoading = loadingPages.Count != 0;
                // Reset, not Add, because a whole page or the count changed; bound views then
                // query Count and the indexer again.
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, scheduler);
        }

        /// <summary>
        /// Searches only pages already loaded; an item on an unloaded page gives -1.
        /// </summary>
        public int IndexOf(T item)
        {
            foreach (var page in pages)
            {
                int offset = page.Value.IndexOf(item);
                if (offset >= 0)
                {
                    return page.Key * PageSize + offset;
                }
            }
            return -1;
        }

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }

        /// <summary>
        /// Reads through Count and the indexer, so on first use this yields nothing, and it yields
        /// default(T) for items on pages not yet loaded while queueing their fetches.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool IsReadOnly => true;

        bool IList.IsFixedSize => false;

        object ICollection.SyncRoot => this;

        bool ICollection.IsSynchronized => false;

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        int IList.IndexOf(object value)
        {
            return value is T item ? IndexOf(item) : -1;
        }

        bool IList.Contains(object value)
        {
            return value is T item && Contains(item);
        }

        void ICollection.CopyTo(Array array, int index)
        {
            for (int i = 0; i < Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }

        public void Add(T item) => throw new NotSupportedException();

        public void Insert(int index, T item) => throw new NotSupportedException();

        public bool Remove(T item) => throw new NotSupportedException();

        public void RemoveAt(int index) => throw new NotSupportedException();

        public void Clear() => throw new NotSupportedException();

        int IList.Add(object value) => throw new NotSupportedException();

        void IList.Insert(int index, object value) => throw new NotSupportedException();

        void IList.Remove(object value) => throw new NotSupportedException();
    }
}
