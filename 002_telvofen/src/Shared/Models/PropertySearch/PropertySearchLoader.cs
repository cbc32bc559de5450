/*
 * Loads property listings into PropertySearchModel items in one of two modes chosen by Id. With an
 * Id, a single call fetches that listing through FindIdListing and ends paging. Without one, each
 * call pages through SearchFor2 using the shared Request, works out the page from the models
 * already held and appends results after the inherited TimeDelayLoader pause. IsHDB and IsSale are
 * set at construction and passed to every model built in paging mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using Shared.Commons;

using Shared.Helper;

namespace Shared.Models.PropertySearch
{
    public class PropertySearchLoader : ItemLoader<PropertySearchModel>
    {
        public ListingRequest2 Request { get; set; }
        public string Id { get; set; }
        public bool IsHDB { get; set; }
        public bool IsSale { get; set; }
        public PropertySearchLoader(ListingRequest2 listingRequest, string id, bool isHDB, bool isSale, int pageSize = 10)
        {
            IsHDB = isHDB;
            IsSale = isSale;
            PageSize = pageSize;
            Request = listingRequest;
            Id = id;
        }

        public async Task LoadMoreItemsAsync(int pageSize = 10)
        {
            IsException = false;
            // Single-listing mode ignores pageSize and adds at most one model, with no delay.
            if (!string.IsNullOrEmpty(Id))
            {
                IsBusy = true;
                CreateUpdateReponseListing response = null;
                // Convert.ToDecimal uses the current culture and throws on text that is not a
                // number, before any request is made.
                var taskResult = await TaskHelper.GetResult(ServiceHelper.Service.FindIdListing(Convert.ToDecimal(Id)));
                response = taskResult.GetResult<CreateUpdateReponseListing>();
                IsException = taskResult.IsException;
                if (response != null)
                {
                    // This constructor works out HDB and sale from the listing itself rather than
                    // from IsHDB and IsSale.
                    var model = new PropertySearchModel(response);
                    this.Models.Add(model);
                }
                // Paging ends after this call whether or not a listing came back.
                CanLoadMoreItems = false;
                IsBusy = false;
            }
            else
            {
                PageSize = pageSize;
                if (PageSize == 0)
                {
                    PageSize = 10;
                }
                Request.Size = PageSize;
                // Page is ceil(Count/PageSize)+1, so 10 held with size 10 gives (10+9)/10+1 = 2.
                CurrentPageNumber = (Models.Count + PageSize - 1) / PageSize + 1;
                Request.Page = CurrentPageNumber;
                IsBusy = true;
                ListingsResponse items = null;
                var taskResult = await TaskHelper.GetResult(ServiceHelper.Service.SearchFor2(Request));
                items = taskResult.GetResult<ListingsResponse>();
                IsException = taskResult.IsException;
                if (items != null && items.Listings != null && items.Listings.Count > 0)
                {
                    var models = items.Listings.Select(x => new PropertySearchModel(x, IsHDB, IsSale));
                    // Listings are appended after the delay, and awaiting the continuation makes
                    // Models.Count final before CurrentPageValue is set. Paging continues unless
                    // Total equals the held count.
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
                    // With no listings and no error, paging ends. After a failure CanLoadMoreItems
                    // is left alone, so the same page can be requested again.
                    CanLoadMoreItems = false;
                }
                IsBusy = false;
            }
        }

    }
}
