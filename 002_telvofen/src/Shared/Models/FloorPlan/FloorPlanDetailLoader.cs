/*
 * Pages floor-plan brochure results from the service into FloorPlanDetailModel items. Each
 * LoadMoreItemsAsync call works out the next page number from how many models are already held and
 * writes size and page into the shared Request. It then awaits the service through TaskHelper and,
 * after the inherited TimeDelayLoader pause, appends the converted items and updates Total and
 * CanLoadMoreItems. Calls should not overlap, because two calls started before either one appends
 * would read the same Models.Count and request the same page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;

namespace Shared.Models.FloorPlan
{   
    public class FloorPlanDetailLoader : ItemLoader<FloorPlanDetailModel>
    {
        public FloorPlanBrochureRequest Request
        {
            set;
            get;
        }

        /// <summary>
        /// Passed to every FloorPlanDetailModel built from the results.
        /// </summary>
        private bool isPhone = true;

        public FloorPlanDetailLoader(FloorPlanBrochureRequest request, int pageSize = 6, bool isPhone = true)
        {
            PageSize = pageSize;
            Request = request;
            this.isPhone = isPhone;
        }
        public async Task LoadMoreItemsAsync(int pageSize = 6)
        {
            // The pageSize argument replaces the one given to the constructor, and zero falls back
            // to 3 here rather than to 10.
            IsException = false;
            PageSize = pageSize;
            if (PageSize == 0)
            {
                PageSize = 3;
            }
            // Size and Page are written into the Request object the caller supplied, so that
            // object changes on every call.
            Request.Size = PageSize;
            TaskResult taskResult;
            // Page is ceil(Count/PageSize)+1. With 0 held and size 6 this is (0+5)/6+1 = 1, with 6
            // held it is (6+5)/6+1 = 2, and with 7 held it is (7+5)/6+1 = 3.
            CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;
            Request.Page = CurrentPageNumber;
            IsBusy = true;
            ListResponseFloorPlanBrochure items = null;
            taskResult = await TaskHelper.GetResult(ServiceHelper.Service.GetAllFllorPlansBrochure(Request));
            items = taskResult.GetResult<ListResponseFloorPlanBrochure>();
            IsException = taskResult.IsException;
            // A null response, no floor plans or a failed call only clears IsBusy, and
            // CanLoadMoreItems keeps its previous value.
            if (items != null && items.FloorPlans != null && items.FloorPlans.Count > 0)
            {
                var models = items.FloorPlans.Select(x => new FloorPlanDetailModel(x, isPhone));
                // Models are appended inside the continuation after the delay, and awaiting it
                // makes Models.Count final before CurrentPageValue reads it. Select is lazy, so
                // the models are built when AddRange enumerates them. Paging stops only when Total
                // equals the held count exactly.
                await Task.Delay(TimeDelayLoader).ContinueWith(t =>
                {
                    this.Models.AddRange(models);
                    IsBusy = false;
                    Total = items.Total;
                    if (Total == this.Models.Count)
                        CanLoadMoreItems = false;
                    else
                        CanLoadMoreItems = true;
                });
                CurrentPageValue = Models.Count;
            }
            else
            {
                IsBusy = false;
            }
        }
    }
}
