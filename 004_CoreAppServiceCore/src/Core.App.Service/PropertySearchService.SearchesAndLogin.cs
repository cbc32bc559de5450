/*
 * Forwards HDB transaction, agent, event, caveat, listing and user-account requests to a remote
 * service through the shared _service client, one HTTP call per method. Each method sends its
 * argument to a fixed relative route and returns the response deserialized into the generic type
 * it names. Searches, login and register use POST, lookups GET, listing updates PUT and deletion
 * DELETE. The methods hold no state of their own beyond _service, so they can be called in any
 * order.
 */
namespace Core.App.Service
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using ServiceStack;
    using ServiceStack.Text;
    using Core.App.Domain;

    public partial class PropertySearchService : IPropertySearchService
    {
        public async Task<HDBResultUpdate> SearchHDBUpdate(HDBRequestUpdate critial)
        {
            return await _service.PostAsync<HDBResultUpdate>("hdbtransaction/searchUpdate", critial);
        }
        public async Task<HDBTransactionsResponse> SearchHDBTransact(HDBTransactionRequest critial)
        {
            return await _service.PostAsync<HDBTransactionsResponse>("hdbtransaction/search", critial);
        }

        public async Task<AgentsResponse> SearchAgentsFilter(AgentRequest critial)
        {
            try
            {
                return await _service.PostAsync<AgentsResponse>("agent/search", critial);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<List<AgentDivision>> GetAgentDivision()
        {
            return await _service.GetAsync<List<AgentDivision>>("agent/division");
        }

        public async Task<EventsResponse> SearchEvent(EventRequest critial)
        {
            return await _service.PostAsync<EventsResponse>("event/search", critial);
        }

        public async Task<UserResponse> Login(UserLogin critial)
        {
            // Overwrites any SessionId the caller set with a fresh GUID on the caller's own
            // object, so each login posts a new session id and the caller can read it afterwards.
            critial.SessionId = Guid.NewGuid().ToString();
            return await _service.PostAsync<UserResponse>("user/login", critial);
        }
        public async Task<UserRegisterResponse> Register(UserRegisterRequest critial)
        {
            return await _service.PostAsync<UserRegisterResponse>("user/register", critial);
        }

        public async Task<bool> GetIdentityStatus(string nricno)
        {
            try
            {
                // Posts a GetCaptchaDTO carrying the NRIC number with no path string; Task.Run
                // unwraps the inner Task<bool>, so the awaited value is the bool itself.
                return await Task.Run(() => _service.PostAsync<bool >(new GetCaptchaDTO { NRICNo = nricno }));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<CaveatsResponse> SearchCaveatsFilter(CaveatRequest2 critial)
        {
            return await _service.PostAsync<CaveatsResponse>("caveat/search", critial);
        }

        public async Task<List<CreateListingImage>> GetPropertyImages(decimal Id)
        {
            // The decimal Id is concatenated into the route, so an Id of 12 gives
            // "listings/find/12/images".
            return await _service.GetAsync<List<CreateListingImage>>("listings/find/" + Id + "/images");
        }

        public async Task<CreateUpdateReponseListing> UpdatePropertyListing(CreateUpdateReponseListing listingInternal)
        {
            return await _service.PutAsync<CreateUpdateReponseListing>("listings/update", listingInternal);
        }

        public async Task<bool> DeletePropertyListing(decimal Id)
        {
           // The bool result is whatever the remote delete returns.
           return await _service.DeleteAsync<bool>("listings/delete/" + Id);
        }
    }
}
