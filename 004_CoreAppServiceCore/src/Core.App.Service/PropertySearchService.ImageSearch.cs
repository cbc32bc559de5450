using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceStack;
using ServiceStack.Text;
using Core.App.Domain;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        public async Task<List<byte[]>> ListingSingleImageSearch(int listingFID)
        {
            List<byte[]> _result = new List<byte[]>();

            var _temp = await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/byte/list");

            _result = await Task.Run(() => { return _temp; });
           
            return _result;
        }

        public async Task<List<byte[]>> ListingSingleImageSearch(int listingFID, int width)
        {
            List<byte[]> _result = new List<byte[]>();

            var _temp = await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/" + width + "/byte/list");

            _result = await Task.Run(() => { return _temp; });
           
            return _result;
        }

        public async Task<List<byte[]>> ListingSingleImageSearch(int listingFID, int width, int height)
        {
            List<byte[]> _result = new List<byte[]>();

            var _temp = await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/" + width + "/" + height + "/byte/list");

            _result = await Task.Run(() => { return _temp; });
           
            return _result;
        }

        public async Task<byte[]> NRIC_Agent_byte(string NRIC)
        {
            byte[] _result = new byte[] { };

            var _temp = await _service.GetAsync<byte[]>("/image/agent/" + NRIC.Trim() + "/byte");

            _result = await Task.Run(() => { return _temp; });
           
            return _result;
        }

        public async Task<byte[]> NRIC_Agent_byte(string NRIC, int width)
        {
            byte[] _result = new byte[] { };

            var response = await _service.GetAsync<byte[]>("image/agent/" + NRIC.Trim() + "/" + width + "/byte");

            _result = await Task.Run(() => { return response; });

            return _result;
        }

        public async Task<byte[]> NRIC_Agent_byte(string NRIC, int width, int height)
        {
            byte[] _result = new byte[] { };

            var response = await _service.GetAsync<byte[]>("image/agent/" + NRIC.Trim() + "/" + width + "/" + height + "/byte");

            _result = await Task.Run(() => { return response; });
            
            return _result;
        }

        public async Task<bool> SubmitNotification(int idMsg, string UserNameReceived, string agencyName, NotifyRequestEnum eStatus)
        {
            bool _result = false;
            PushNotifyRequest req = new PushNotifyRequest();
            req.eStatus = eStatus;
            req.agencyName = agencyName;
            req.idMsg = idMsg;
            req.UserNameReceived = UserNameReceived;

            var Response = await _service.PostAsync<bool>(req);

            _result = await Task.Run(() => { return Response; });
            
            return _result;
        }

        public async Task<List<string>> ListingImageSearch(decimal listing_Id)
        {
            List<string> _result = new List<string>();

            var _temp = await _service.GetAsync<List<string>>(new PortalImageByListingId() { listingId = listing_Id });

            _result = await Task.Run(() => { return _temp; });
            
            return _result;
        }

        public async Task<bool> CreateImageLinks(decimal listing_Id, List<string> lstLink)
        {
            bool _result = false;
            var _temp = await _service.PostAsync<bool>(new SavePortalImage() { listing_Id = listing_Id, lsLink = lstLink });

            _result = await Task.Run(() => { return _temp; });
            
            return _result;
        }
    }
}
