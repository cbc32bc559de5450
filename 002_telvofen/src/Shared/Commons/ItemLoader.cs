using System.Collections.Generic;

namespace Shared.Commons
{
    /// <summary>
    ///     The rows of a list that is loaded page by page (each loader's LoadMoreItemsAsync asks for the next page).
    /// </summary>
    public abstract class ItemLoader<T>
    {
        /// <summary>
        ///     How long (ms) the loaders wait before they add a page, so that the loading row shows.
        /// </summary>
        protected const int TimeDelayLoader = 100;

        /// <summary>
        /// Starts in the same state that Reset leaves.
        /// </summary>
        protected ItemLoader()
        {
            Models = new List<T>();
            CanLoadMoreItems = true;
        }

        public List<T> Models { get; private set; }

        /// <summary>
        /// Reset leaves PageSize as it is.
        /// </summary>
        public int PageSize { get; set; }

        public int CurrentPageNumber { get; set; }

        public int CurrentPageValue { get; set; }

        public int Total { get; set; }

        public bool IsBusy { get; set; }

        public bool IsException { get; set; }

        public bool CanLoadMoreItems { get; set; }

        /// <summary>
        ///     Back to before the first page.
        /// </summary>
        public void Reset()
        {
            // The list is cleared in place, so anything holding Models keeps the same instance.
            Models.Clear();
            CurrentPageNumber = 0;
            CurrentPageValue = 0;
            Total = 0;
            IsBusy = false;
            IsException = false;
            CanLoadMoreItems = true;
        }
    }
}
