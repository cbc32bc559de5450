/*
 * Forwards property-search requests to the underlying `_service` client, one call per method. Each
 * method builds a relative route from its arguments and awaits a GET or POST. The result is
 * returned unchanged, typed as the method declares. None of these methods keep state or depend on
 * call order.
 */
using System;
using System.Collections.Generic;
using Core.App.Domain;
using ServiceStack;
using System.Threading.Tasks;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        public async Task<FloorPlanResponse> GetFloorPlan(int Id)
        {
            // The Id goes straight into the route, so Id 42 requests
            // "projectdirectory/project/42".
            return await this._service.GetAsync<FloorPlanResponse>("projectdirectory/project/" + Id);
        }

        public async Task<ListResponseFloorPlanBrochure> GetBrochureObject(FloorPlanBrochureRequest critial)
        {
            return await this._service.PostAsync<ListResponseFloorPlanBrochure>("projectdirectory/brochure", critial);
        }

        /// <summary>
        /// These overloads add width, then height, as extra path segments. For example, (7, 300,
        /// 200) becomes "image/brochure/7/300/200". The result is typed as object, so callers
        /// receive whatever the client deserializes.
        /// </summary>
        public async Task<object> DownloadImage(int Id)
        {
            return await this._service.GetAsync<object>("image/brochure/" + Id);
        }
        public async Task<object> DownloadImage(int Id, int width)
        {
            return await this._service.GetAsync<object>("image/brochure/" + Id + "/" + width);
        }
        public async Task<object> DownloadImage(int Id, int width, int height)
        {
            return await this._service.GetAsync<object>("image/brochure/" + Id + "/" + width + "/" + height);
        }

        public async Task<List<decimal>> GetListingsImages(decimal listingID)
        {
            // The decimal listingID uses its default string form, so 15 gives
            // "listings/15/image/all".
            return await this._service.GetAsync<List<decimal>>("listings/" + listingID + "/image/all");
        }
        /// <summary>
        /// The raw image bytes are sent as the POST body. Optional width and height are added to
        /// the route the same way as for brochure images.
        /// </summary>
        public async Task<object> DownloadListingImages(byte[] image)
        {
            return await this._service.PostAsync<object>("image/convert", image);
        }
        public async Task<object> DownloadListingImages(byte[] image, int width)
        {
            return await this._service.PostAsync<object>("image/convert/" + width, image);
        }
        public async Task<object> DownloadListingImages(byte[] image, int width, int height)
        {
            return await this._service.PostAsync<object>("image/convert/" + width + "/" + height, image);
        }
        public async Task<List<AmsTransaction>> RetrieveTransactionHistory(AmsTransactionByNRIC critial)
        {            
            // Only NRIC is read, and it is placed in the path. A null critial throws before any
            // request is made.
            return await this._service.GetAsync<List<AmsTransaction>>("amstransaction/" + critial.NRIC);
        }
        public async Task<bool> SaveSubmission(EChesquesSubmission critial)
        {
            return await this._service.PostAsync<bool>("savesubmission", critial);
        }
        public async Task<string> GetAllGlobalProject(string type)
        {
            return await this._service.GetAsync<string>("globalproject/all/" + type);
        }

        public async Task<List<PropertyCat_ListingSG>> GetListCat(GetListPrivateHdb request)
        {
            // Only CatName from the request is used to build the route.
            return await this._service.GetAsync<List<PropertyCat_ListingSG>>("propertycat/" + request.CatName);
        }
        public async Task<List<PropertyType_ListingSG>> GetListType(int propCatID)
        {
            return await this._service.GetAsync<List<PropertyType_ListingSG>>("propertytype/ll/" + propCatID);
        }

    }
}
