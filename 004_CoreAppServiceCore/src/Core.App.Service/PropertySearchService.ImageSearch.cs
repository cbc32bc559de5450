/*
 * Fetches listing and agent images as raw bytes, looks up and saves listing image links, and sends
 * push notifications, each by forwarding a single call to the shared _service client and returning
 * its awaited result. Image fetches build relative route strings from their arguments, while
 * notification and image-link calls pass request objects, so their routes come from those request
 * types.
 */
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
            return await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/byte/list");
        }

        /// <summary>
        /// Width becomes its own path segment, so listingFID 42 and width 300 give
        /// "image/listing/42/300/byte/list".
        /// </summary>
        public async Task<List<byte[]>> ListingSingleImageSearch(int listingFID, int width)
        {
            return await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/" + width + "/byte/list");
        }

        public async Task<List<byte[]>> ListingSingleImageSearch(int listingFID, int width, int height)
        {
            return await _service.GetAsync<List<byte[]>>("image/listing/" + listingFID + "/" + width + "/" + height + "/byte/list");
        }

        /// <summary>
        /// NRIC is trimmed so surrounding spaces do not end up in the route, and a null NRIC throws
        /// before any request is sent.
        /// </summary>
        public async Task<byte[]> NRIC_Agent_byte(string NRIC)
        {
            return await _service.GetAsync<byte[]>("/image/agent/" + NRIC.Trim() + "/byte");
        }

        public async Task<byte[]> NRIC_Agent_byte(string NRIC, int width)
        {
            return await _service.GetAsync<byte[]>("image/agent/" + NRIC.Trim() + "/" + width + "/byte");
        }

        public async Task<byte[]> NRIC_Agent_byte(string NRIC, int width, int height)
        {
            return await _service.GetAsync<byte[]>("image/agent/" + NRIC.Trim() + "/" + width + "/" + height + "/byte");
        }

        /// <summary>
        /// Copies the four arguments into a PushNotifyRequest and returns the boolean the service
        /// replies with.
        /// </summary>
        public async Task<bool> SubmitNotification(int idMsg, string UserNameReceived, string agencyName, NotifyRequestEnum eStatus)
        {
            PushNotifyRequest req = new PushNotifyRequest();
            req.eStatus = eStatus;
            req.agencyName = agencyName;
            req.idMsg = idMsg;
            req.UserNameReceived = UserNameReceived;

            return await _service.PostAsync<bool>(req);
        }

        public async Task<List<string>> ListingImageSearch(decimal listing_Id)
        {
            return await _service.GetAsync<List<string>>(new PortalImageByListingId() { listingId = listing_Id });
        }

        /// <summary>
        /// Sends the listing id and the whole link list together in one request.
        /// </summary>
        public async Task<bool> CreateImageLinks(decimal listing_Id, List<string> lstLink)
        {
            return await _service.PostAsync<bool>(new SavePortalImage() { listing_Id = listing_Id, lsLink = lstLink });
        }
    }
}
