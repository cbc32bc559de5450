/*
 * Pages HDB transaction search results into HDBTransactionModel rows and tracks the search's
 * status and message. Each call works out the next page from the rows already held and writes
 * size, page and the captcha flag into the shared Request. It then awaits
 * HDBTransactionSearchUpdate and appends rows after the inherited TimeDelayLoader pause.
 * SearchStatus and ErrorMessage are refreshed from any response that carries rows, and from an
 * empty response when the call did not fail, so callers read them after each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;

namespace Shared.Models.HDBTransaction
{
    public class HBDTransactionLoader : ItemLoader<HDBTransactionModel>
    {
        public HDBRequestUpdate Request { get; set; }
        public HDBSearchStatus SearchStatus { get; set; }
        public string ErrorMessage { get; set; } 
        public bool CheckCaptcha { get; set; }

        /// <summary>
        /// pageSize is not stored here, because PageSize is set by each LoadMoreItemsAsync call.
        /// SearchStatus starts at Subpendding until a response supplies a status.
        /// </summary>
        public HBDTransactionLoader(HDBRequestUpdate request, int pageSize = 10)
        {
            Request = request;
            SearchStatus = HDBSearchStatus.Subpendding;
            CheckCaptcha = true;
        }
        public async Task LoadMoreItemsAsync(int pageSize = 10)
        {
            IsException = false;
            PageSize = pageSize;
            if (PageSize == 0)
            {
                PageSize = 10;
            }
            Request.Size = PageSize;
            TaskResult taskResult;
            // Page is ceil(Count/PageSize)+1, so with 20 rows held and size 10 it is (20+9)/10+1 =
            // 3.
            CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;
            Request.Page = CurrentPageNumber;
            // CheckCaptcha is true only for the first request sent. It is cleared before the call,
            // so later pages send false even if the first call failed.
            Request.CheckCaptcha = CheckCaptcha;
            if (CheckCaptcha)
            {
                CheckCaptcha = false;
            }
            IsBusy = true;
            HDBResultUpdate item = null;
            taskResult = await TaskHelper.GetResult(ServiceHelper.Service.HDBTransactionSearchUpdate(Request));
            item = taskResult.GetResult<HDBResultUpdate>();
            IsException = taskResult.IsException;
            if (item != null && item.transactions != null && item.transactions.Count() > 0)
            {
                var models = item.transactions.Select(x => new HDBTransactionModel(x));
                // Rows are appended after the delay, and awaiting the continuation makes
                // Models.Count final before CurrentPageValue is set. Paging stops only when Total
                // equals the held count.
                await Task.Delay(TimeDelayLoader).ContinueWith(t =>
                {
                    this.Models.AddRange(models);
                    IsBusy = false;
                    Total = item.Total;
                    if (Total == this.Models.Count)
                        CanLoadMoreItems = false;
                    else
                        CanLoadMoreItems = true;
                });
                CurrentPageValue = Models.Count;
                ErrorMessage = item.MessageInfo;
                // istatus is cast straight to HDBSearchStatus, so a number outside the enum's
                // named members is kept as a bare value.
                SearchStatus = (HDBSearchStatus)item.istatus;

            }
            else if(!IsException)
            {
                // With no rows and no error, paging ends. A null response then keeps the previous
                // SearchStatus and clears ErrorMessage. After a failed call neither value is
                // touched.
                CanLoadMoreItems = false;
                ErrorMessage = item?.MessageInfo;
                SearchStatus = item == null ? SearchStatus : (HDBSearchStatus)item.istatus;
            }
            IsBusy = false;
        }
    }
}
