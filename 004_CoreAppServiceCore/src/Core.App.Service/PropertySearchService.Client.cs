/*
 * Wraps one ServiceStack JSON client pointed at a single base URL and exposes the remote property
 * API as async methods for listings, caveats, HDB transactions, agents, events, users, street and
 * project names, training and floor plans. Most methods either send a typed request object, whose
 * route and response type come from its declaration, or build a relative path by appending an id
 * or name to a fixed segment. All calls share the one client and its headers, so each instance
 * talks to one server with one key. GetImageFromUrl is the exception: it uses only the client's
 * base URI and downloads raw bytes itself.
 */
using Core.App.Domain;
using ServiceStack;
using ServiceStack.Text;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        /// <summary>
        /// Shared by every call; it holds the base URL and the default headers set in the
        /// constructor.
        /// </summary>
        private readonly JsonServiceClient _service;

        public PropertySearchService(string url)
        {
            _service = new JsonServiceClient(url);
            // Added once here so that every later request from this client carries the API key
            // header.
            _service.Headers.Add("X-ApiKey", "YOUR_API_KEY");
        }

        public async Task<ListingsResponse> SearchFor(ListingRequest2 critial)
        {
            // ServiceStack takes the GET route and the response type from the request object's
            // declaration and deserializes the reply into ListingsResponse.
            return await _service.GetAsync(critial);
        }
        public async Task<ListingsResponse> SearchFor2(ListingRequest2 critial)
        {
            return await _service.GetAsync(critial);
        }

       


        public async Task<ListingsResponse> SearchGPS(ListingGPSRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<CreateUpdateReponseListing> FindIdListing(decimal Id)
        {
            // The decimal id is joined by string concatenation, so an id of 12 gives the path
            // "/Listings/12".
            return await _service.GetAsync<CreateUpdateReponseListing>("/Listings/" + Id);
        }

        public async Task<CreateUpdateReponseListing> AddListing(CreateUpdateReponseListing critial)
        {
            // The same type serves as request body and reply, so the server's answer is
            // deserialized back into a CreateUpdateReponseListing.
            return await _service.PostAsync(critial);
        }

        public async Task<CreateUpdateReponseListing> UpdateListing(CreateUpdateReponseListing listingInternal)
        {
            // Sends the object with PUT rather than the POST used by AddListing, and returns the
            // server's reply in the same type.
            return await _service.PutAsync(listingInternal);
        }

        public async Task<bool> DeleteListing(decimal Id)
        {
            // The response body is deserialized as a bool and returned as is.
            return await _service.DeleteAsync<bool>("/Listings/" + Id);
        }




        public async Task<CaveatsResponse> CaveatSearch2(CaveatRequest2 critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<List<CreateListingImage>> GetImageById(decimal Id)
        {
            // Returns every image record the server lists for the listing id, as a list.
            return await _service.GetAsync<List<CreateListingImage>>("/Image/Listing/" + Id);
        }

        public async Task<HDBTransactionsResponse> HDBTransactionSearch(HDBTransactionRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<string> GetCaptcha(string nricno)
        {
            return await _service.GetAsync<string>("HDBTransaction/GetCaptcha/" + nricno);
        }

        public async Task<bool> SaveCaptcha(string nricno)
        {
            return await _service.GetAsync<bool>("HDBTransaction/updateCaptcha/" + nricno);
        }

        public async Task<HDBResultUpdate> HDBTransactionSearchUpdate(HDBRequestUpdate critial)
        {
            return await _service.GetAsync<HDBResultUpdate>(critial);
        }
        public async Task<AgentsResponse> AgentSearch(AgentRequest critial)
        {
            return await _service.GetAsync(critial);
        }


        public async Task<List<AgentDivision>> AgentDivionList()
        {
            return await _service.GetAsync<List<AgentDivision>>("/AgentDivion");
        }


        public async Task<EventsResponse> EventSearch(EventRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<UserResponse> UserLogin(UserLogin critial)
        {
            // Login and registration both POST their request objects as the JSON body and
            // deserialize the server's reply into the matching response type.
            return await _service.PostAsync(critial);
        }
        public async Task<UserRegisterResponse> UserRegister(UserRegisterRequest critial)
        {
            return await _service.PostAsync(critial);
        }
        public async Task<List<EstateName>> GetEstateName()
        {
            return await _service.GetAsync<List<EstateName>>("/ShoppingHouse/EstateName");
        }

        public async Task<List<StreetName>> GetStreetName(string name)
        {
            return await _service.GetAsync<List<StreetName>>("/ShoppingHouse/StreetName/" + name);
        }

        public async Task<List<ProjectName>> GetProjectName(string name)
        {
            return await _service.GetAsync<List<ProjectName>>("/ShoppingHouse/ProjectName/" + name);
        }
        public async Task<List<ProjectName>> GetProjectNameByDistrictCode(string districtcode)
        {
            return await _service.GetAsync<List<ProjectName>>("ShoppingHouse/ProjectNameByDistrictCode/" + districtcode);
        }

        public async Task<string> GetPositionCurrent(GetPostalFromPosition critial)
        {
            return await _service.GetAsync<string>("/ShoppingHouse/PostalByPosition/" + critial);
        }
        public async Task<List<ListStreetName>> GetListStreetName()
        {
            return await _service.GetAsync<List<ListStreetName>>("/ShoppingHouse/ListStreetName");
        }
        public async Task<List<ListProjectName>> GetListProjectName()
        {
            return await _service.GetAsync<List<ListProjectName>>("/ShoppingHouse/ListProjectName");
        }
        public async Task<ListTranningResponse> TranningSearch(TranningRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<List<GetStreetName>> GetStreetNameByProjectName(string projectname)
        {
            return await _service.GetAsync<List<GetStreetName>>("ShoppingHouse/StreetNameByProjectName/" + projectname);
        }

        public async Task<List<FloorplanType>> FloorPlanType()
        {
            return await _service.GetAsync<List<FloorplanType>>("FloorPlan/FPType");
        }

        public async Task<ListResponseFloorPlan> GetAllFllorPlans(FloorPlanRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<ListResponseFloorPlan> GetAllFllorPlans2(FloorPlanRequest2 critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<FloorPlanResponse> GetFloorPlanById(int Id)
        {
            // The int id is interpolated into the path, so 7 gives "FloorPlan/FPByID/7".
            return await _service.GetAsync<FloorPlanResponse>($"FloorPlan/FPByID/{Id}");
        }

        public async Task<ListResponseFloorPlanBrochure> GetAllFllorPlansBrochure(FloorPlanBrochureRequest critial)
        {
            return await _service.GetAsync(critial);
        }

        public async Task<object> GetListImageByBrocureID(int Id)
        {
            // Each overload fills only the GetListImage fields it receives; width and height keep
            // their defaults when not passed.
            return await _service.GetAsync(new GetListImage() { Id = Id });
        }

        public async Task<object> GetListImageByBrocureID(int Id, int width)
        {
            return await _service.GetAsync(new GetListImage() { Id = Id, width = width });
        }

        public async Task<object> GetListImageByBrocureID(int Id, int width, int height)
        {
            return await _service.GetAsync(new GetListImage() { Id = Id, width = width, height = height });
        }

        /// <summary>
        /// Builds the brochure image path from the sizes that are set: Id 5 with width 200 and
        /// height 100 gives image/brochure/5/200/100, width alone gives image/brochure/5/200, and
        /// neither gives image/brochure/5. A height without a width falls to the last case and is
        /// dropped. The result is the downloaded byte array or null, typed as object.
        /// </summary>
        public object GetImageFromUrl(GetListImage critial)
        {
            // The path is appended to the client's base URI as plain text, so the base is expected
            // to end with a slash.
            string url = _service.BaseUri + "image/brochure/";
            if (critial.width != null && critial.height != null)
            {
                url = url + critial.Id + "/" + critial.width + "/" + critial.height;
                // Each branch requests the URL once to test for null and, when bytes came back,
                // requests it again to return them.
                return (HttpUtils.GetBytesFromUrl(url) != null) ? HttpUtils.GetBytesFromUrl(url) : null;

            }

            else if (critial.width != null)
            {
                url = url + critial.Id + "/" + critial.width;

                return (HttpUtils.GetBytesFromUrl(url) != null) ? HttpUtils.GetBytesFromUrl(url) : null;
            }
            else
            {
                url = url + critial.Id;
                return (HttpUtils.GetBytesFromUrl(url) != null) ? HttpUtils.GetBytesFromUrl(url) : null;
            }
        }

    }
}
