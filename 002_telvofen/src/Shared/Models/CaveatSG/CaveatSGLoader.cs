/*
 * Pages caveat search results into a list of display rows. Each LoadMoreItemsAsync call works out
 * the next page from how many models are already held, calls the caveat search service, and
 * appends CaveatSGModel rows after a short delay. The busy, total, exception and can-load-more
 * state lives on the ItemLoader base and is updated here.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using Shared.Commons;
using Shared.Helper;

namespace Shared.Models.CaveatSG
{
    public class CaveatSGLoader : ItemLoader<CaveatSGModel>
    {
        public CaveatRequest2 Request { get; set; }
        public bool IsSqft { get; set; }

        public bool IsPhone { get; set; }

		public CaveatSGLoader(CaveatRequest2 request, bool isPhone, int pageSize = 10)
        {
            Request = request;
            // SizeUnit must not be null. Any value other than SQM, in any letter case, counts as
            // square feet.
            IsSqft = request.SizeUnit.ToUpper() != "SQM";
            IsPhone = isPhone;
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
            // The next page is the count of pages already filled plus one, with a partial page
            // rounded up, e.g. 25 models at size 10 → (25 + 9) / 10 + 1 = 4.
            Request.Page = CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;

            IsBusy = true;
            CaveatsResponse items = null;

            var result = await TaskHelper.GetResult(ServiceHelper.Service.CaveatSearch2(Request));
                items = result.GetResult<CaveatsResponse>();
            
            IsException = result.IsException;
            if (items != null && items.Caveats != null && items.Caveats.Count > 0)
            {
                // Select is lazy, so the rows are built inside the continuation when AddRange
                // enumerates them.
                var models = items.Caveats.Select(x=> new CaveatSGModel(x, IsPhone));

                // Awaiting the ContinueWith task lets the append and flag updates finish before
                // CurrentPageValue reads Models.Count.
                await Task.Delay(TimeDelayLoader).ContinueWith(t =>
				 {
                    Models.AddRange(models);

                    IsBusy = false;
                    Total = items.total;

                    if (Total == Models.Count)
                    {
                       CanLoadMoreItems = false;
                    }
                    else
                    {
                        CanLoadMoreItems = true;
                    }
                });

                CurrentPageValue = Models.Count;
            }
            else
            {
                // An empty page after a failed call leaves CanLoadMoreItems unchanged, so loading
                // can be retried. An empty page from a successful call ends paging.
                if (!IsException)
                {
                    CanLoadMoreItems = false;
                }
            }
            IsBusy = false;
        }
    }
}
