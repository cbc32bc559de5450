/*
 * Pages floor-plan search results into FloorPlanModel items. Each call works out the next page
 * from the models already held, stores size and page in the shared Request and awaits
 * GetAllFllorPlans2 through TaskHelper. After the inherited TimeDelayLoader pause it appends the
 * mapped items and recomputes whether more pages remain.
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
    public class FloorPlanLoader : ItemLoader<FloorPlanModel>
    {
        public FloorPlanRequest2 Request
        {
            set;
            get;
        }
        public FloorPlanLoader(FloorPlanRequest2 request, int pageSize = 10)
        {
            PageSize = pageSize;
            Request = request;
        }
        public async Task LoadMoreItemsAsync(int pageSize = 10)
        {
            IsException = false;
            // The pageSize argument replaces the constructor's value, and zero falls back to 10.
            PageSize = pageSize;
            if (PageSize == 0)
            {
                PageSize = 10;
            }
            Request.Size = PageSize;
            TaskResult taskResult;
            // Page is ceil(Count/PageSize)+1, so 0 held gives page 1 and 25 held with size 10
            // gives (25+9)/10+1 = 4.
            CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;
            Request.Page = CurrentPageNumber;
            IsBusy = true;
            ListResponseFloorPlan items = null;
            taskResult = await TaskHelper.GetResult(ServiceHelper.Service.GetAllFllorPlans2(Request));
            items = taskResult.GetResult<ListResponseFloorPlan>();
            IsException = taskResult.IsException;
            if (items != null && items.FloorPlans != null && items.FloorPlans.Count > 0)
            {
                var models = items.FloorPlans.Select(x => new FloorPlanModel(x));
                // Models are appended inside the continuation after the delay, and awaiting it
                // ensures CurrentPageValue sees the new count. Paging continues unless Total
                // equals Models.Count exactly.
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
            else if (!IsException)
            {
                // An empty or null result without an error ends paging. After a failed call
                // CanLoadMoreItems is left as it was, and because Models.Count is unchanged the
                // next call requests the same page again.
                CanLoadMoreItems = false;
            }
            // Cleared on every path, including a failed call.
            IsBusy = false;
        }
    }
}
