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
            HDBResultUpdate items = null;
            items = await _service.PostAsync<HDBResultUpdate>("hdbtransaction/searchUpdate", critial);

            return await Task.Run(() => items);
        }
        public async Task<HDBTransactionsResponse> SearchHDBTransact(HDBTransactionRequest critial)
        {
            HDBTransactionsResponse items = null;
            items = await _service.PostAsync<HDBTransactionsResponse>("hdbtransaction/search", critial);
            return items;
        }

        public async Task<AgentsResponse> SearchAgentsFilter(AgentRequest critial)
        {
            AgentsResponse items = null;
            try
            {
                items = await _service.PostAsync<AgentsResponse>("agent/search", critial);
            }
            catch (Exception ex)
            {
                throw;
            }


            return items;
        }

        public async Task<List<AgentDivision>> GetAgentDivision()
        {
            List<AgentDivision> items = null;
            items = await _service.GetAsync<List<AgentDivision>>("agent/division");
            return items;
        }

        public async Task<EventsResponse> SearchEvent(EventRequest critial)
        {
            EventsResponse items = null;
            items = await _service.PostAsync<EventsResponse>("event/search", critial);
            return items;
        }

        public async Task<UserResponse> Login(UserLogin critial)
        {
            critial.SessionId = Guid.NewGuid().ToString();
            UserResponse items = null;
            items = await _service.PostAsync<UserResponse>("user/login", critial);
            return items;
        }
        public async Task<UserRegisterResponse> Register(UserRegisterRequest critial)
        {
            UserRegisterResponse items = null;
            items = await _service.PostAsync<UserRegisterResponse>("user/register", critial);

            return items;
        }

        public async Task<bool> GetIdentityStatus(string nricno)
        {
            try
            {
                return await Task.Run(() => _service.PostAsync<bool >(new GetCaptchaDTO { NRICNo = nricno }));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<CaveatsResponse> SearchCaveatsFilter(CaveatRequest2 critial)
        {
            CaveatsResponse items = null;
            items = await _service.PostAsync<CaveatsResponse>("caveat/search", critial);

            return items;
        }

        public async Task<List<CreateListingImage>> GetPropertyImages(decimal Id)
        {
            List<CreateListingImage> item = null;
            item = await _service.GetAsync<List<CreateListingImage>>("listings/find/" + Id + "/images");
            return item;
        }

        public async Task<CreateUpdateReponseListing> UpdatePropertyListing(CreateUpdateReponseListing listingInternal)
        {
            return await _service.PutAsync<CreateUpdateReponseListing>("listings/update", listingInternal);
        }

        public async Task<bool> DeletePropertyListing(decimal Id)
        {
           return await _service.DeleteAsync<bool>("listings/delete/" + Id);
        }
    }
}
