/*
 * Loads one agent's enrollable courses for a list that grows a page at a time. Each call asks the
 * service for the whole course list and keeps only the next page. Where that page starts is worked
 * out from how many models are already loaded. The service call goes through TaskHelper, so a
 * failure is logged and returned as a TaskResult instead of being thrown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;

namespace Shared.Models.Training
{
    /// <summary>
    ///     The courses the agent (Request.NRIC, else the user logged in) can enroll for, a page at a time.
    /// </summary>
    public class TrainingLoader : ItemLoader<ItemViewCustom<TrainingModel>>
    {
        public TranningRequest Request { get; set; }

        public TrainingLoader(TranningRequest request, int pageSize = 10)
        {
            PageSize = pageSize;
            Request = request;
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
            // Finds the next page from the models already loaded, rounding up. With 0 models this
            // gives page 1; with 10 models and PageSize 10 it gives (10 + 9) / 10 + 1 = 2.
            Request.Page = CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;
            if (string.IsNullOrEmpty(Request.NRIC) && User.IsLogin)
            {
                Request.NRIC = User.CurrentUser.LoginResponse.UserId;
            }

            IsBusy = true;
            // The whole course list comes back in one answer. A failed call sets IsException
            // through the TaskResult.
            var result = await TaskHelper.GetResult(ServiceHelper.Service.GetAllCourseForEncrollByNRIC(Request.NRIC));
            var items = result.GetResult<List<GetAllCourseByNRICResponse>>();
            IsException = result.IsException;

            // Paging happens here, on the full list. For example, page 2 with size 10 skips 10
            // items and takes 10. A null list is treated as an empty page.
            var page = items == null ? new List<GetAllCourseByNRICResponse>() : items.Skip((CurrentPageNumber - 1) * PageSize).Take(PageSize).ToList();
            if (page.Count > 0)
            {
                var models = page.Select(x => new ItemViewCustom<TrainingModel>(new TrainingModel(x)));
                await Task.Delay(TimeDelayLoader).ContinueWith(t =>
                {
                    Models.AddRange(models);
                    IsBusy = false;
                    Total = items.Count;
                    // More can be loaded until the loaded models match the total the service
                    // returned.
                    CanLoadMoreItems = Total != Models.Count;
                });
                CurrentPageValue = Models.Count;
            }
            else if (!IsException)
            {
                CanLoadMoreItems = false;
            }
            IsBusy = false;
        }
    }
}
