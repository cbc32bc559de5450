/*
 * Wraps a remote HTTP API. Each method builds a relative route from fixed path text plus its
 * arguments, sometimes with a query string, and passes it with an optional request body to the
 * shared _service client. The client's deserialized reply is returned unchanged. The methods keep
 * no state of their own and do not call one another. Image overloads differ only by appending
 * "/w/{width}" and then "/h/{height}" segments. The notification and message-count calls choose
 * between a paged and an unpaged route.
 */
using System;
using System.Threading.Tasks;
using Core.App.Domain;
using ServiceStack;
using System.Collections.Generic;
using System.Linq;

namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        /// <summary>
        /// The width becomes a path segment, so projectFID 7 and width 300 give
        /// "listings/image/brochure/projectid/7/w/300"; the overload below adds "/h/{height}" after
        /// it.
        /// </summary>
        public async Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID, int width)
        {
            return await _service.GetAsync<List<byte[]>>(string.Concat("listings/image/brochure/projectid/", projectFID, "/w/", width));

        }
        public async Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID, int width, int height)
        {
            return await _service.GetAsync<List<byte[]>>(string.Concat("listings/image/brochure/projectid/", projectFID, "/w/", width, "/h/", height));

        }

        /// <summary>
        /// Reads one image's bytes from a route keyed by listingImage_Id; the width and height
        /// overloads below extend this same route.
        /// </summary>
        public async Task<byte[]> GetImageListingByteArray(int listingImage_Id)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/listingid/", listingImage_Id));
        }

        public async Task<byte[]> GetImageListingByteArray(int listingImage_Id, int width)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/listingid/", listingImage_Id, "/w/", width));
        }

        public async Task<byte[]> GetImageListingByteArray(int listingImage_Id, int width, int height)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/listingid/", listingImage_Id, "/w/", width, "/h/", height));
        }

        /// <summary>
        /// Builds the route from listingFID under the "listingid" prefix and reads the reply as a
        /// list of byte arrays rather than a single array.
        /// </summary>
        public async Task<List<byte[]>> GetListImageListingByteArray(int listingFID)
        {
            return await _service.GetAsync<List<byte[]>>(string.Concat("listings/image/listingid/", listingFID));
        }

        public async Task<List<byte[]>> GetListImageListingByteArray(int listingFID, int width)
        {
            return await _service.GetAsync<List<byte[]>>(string.Concat("listings/image/listingid/", listingFID, "/w/", width));

        }

        public async Task<List<byte[]>> GetListImageListingByteArray(int listingFID, int width, int height)
        {
            return await _service.GetAsync<List<byte[]>>(string.Concat("listings/image/listingid/", listingFID, "/w/", width, "/h/", height));
        }

        /// <summary>
        /// The NRIC string is inserted directly as the last path segment; width and height follow
        /// it in the overloads below.
        /// </summary>
        public async Task<byte[]> GetImageAgentListingByteArray(string NRIC)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/agent/", NRIC));
        }

        public async Task<byte[]> GetImageAgentListingByteArray(string NRIC, int width)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/agent/", NRIC, "/w/", width));
        }

        public async Task<byte[]> GetImageAgentListingByteArray(string NRIC, int width, int height)
        {
            return await _service.GetAsync<byte[]>(string.Concat("listings/image/agent/", NRIC, "/w/", width, "/h/", height));
        }

        /// <summary>
        /// string.Concat formats the decimal id with its scale, so 12.0m produces
        /// ".../listingid/12.0" rather than ".../listingid/12".
        /// </summary>
        public async Task<List<string>> GetPortalImages(decimal listing_Id)
        {
            return await _service.GetAsync<List<string>>(string.Concat("listings/image/portals/autoposting/listingid/", listing_Id));
        }

        /// <summary>
        /// Posts lstLink as the body to the same route that GetPortalImages reads from and returns
        /// the server's bool reply.
        /// </summary>
        public async Task<bool> SavePortalImage(decimal listing_Id, List<string> lstLink)
        {
            return await _service.PostAsync<bool>(string.Concat("listings/image/portals/autoposting/listingid/", listing_Id), lstLink);
        }

        /// <summary>
        /// This method and SearchListingTranPropReport2 send the same request type and differ only
        /// in the route, "listings/search" versus "listings/search2".
        /// </summary>
        public async Task<ListingsResponse> SearchListingTranPropReport(ListingRequest2 critial)
        {
            return await _service.PostAsync<ListingsResponse>("listings/search", critial);
        }

        public async Task<ListingsResponse> SearchListingTranPropReport2(ListingRequest2 critial)
        {
            return await _service.PostAsync<ListingsResponse>("listings/search2", critial);
        }

        /// <summary>
        /// Reads a listing by id as the same DTO type that CreateCENTListing posts and
        /// UpdateCENTListing sends with PUT.
        /// </summary>
        public async Task<CreateUpdateReponseListing> GetListing(decimal Id)
        {
            return await _service.GetAsync<CreateUpdateReponseListing>(string.Concat("listings/find/", Id));
        }

        public async Task<CreateUpdateReponseListing> CreateCENTListing(CreateUpdateReponseListing critial)
        {
            return await _service.PostAsync<CreateUpdateReponseListing>("listings/add", critial);
        }

        public async Task<CreateUpdateReponseListing> UpdateCENTListing(CreateUpdateReponseListing listingInternal)
        {
            return await _service.PutAsync<CreateUpdateReponseListing>("listings/update", listingInternal);
        }

        /// <summary>
        /// Both names are URL-encoded as query values. The enum is appended through its ToString,
        /// so the server receives the member name, for example "All" for NotifyRequestEnum.All.
        /// </summary>
        public async Task<bool> PushNotifyInsertUpdateMessage(int idMsg, string UserNameReceived, string agencyName, NotifyRequestEnum eStatus)
        {
            return await _service.GetAsync<bool>(
                "pushnotify/inserupdate/" + idMsg + "?userNameReceived=" + UserNameReceived.UrlEncode() + "&agencyName=" +
                agencyName.UrlEncode() + "&notifyStatus=" + eStatus);
        }

        public async Task<List<PushNotifySelectResponse>> PushNotifyGetAllMessage(string UserNameReceived, string agencyName, NotifyRequestEnum eStatus = NotifyRequestEnum.All, string DateStart = null, Int32? page = null, Int32? size = null)
        {
            // Paging is sent only when both page and size have values. With page 2 and size null,
            // this branch runs and no paging is sent.
            if (!page.HasValue || !size.HasValue)
            {
                // DateStart defaults to null but still goes through UrlEncode and is always
                // included as the dateStart parameter.
                return await _service.GetAsync<List<PushNotifySelectResponse>>("pushnotify/selectAll?userNameReceived=" + UserNameReceived.UrlEncode() + "&agencyName=" + agencyName.UrlEncode() + "&messageStatus=" + eStatus + "&dateStart=" + DateStart.UrlEncode());
            }

            return await _service.GetAsync<List<PushNotifySelectResponse>>("pushnotify/selectAll?userNameReceived=" + UserNameReceived.UrlEncode() + "&agencyName=" + agencyName.UrlEncode() + "&messageStatus=" + eStatus + "&dateStart=" + DateStart.UrlEncode() + "&page=" + page + "&size=" + size);
        }

        /// <summary>
        /// Unlike PushNotifyGetAllMessage, this method places page and size in the path as
        /// "/page/{page}/size/{size}". The bool isRead is formatted as "True" or "False".
        /// </summary>
        public async Task<Int32> GetTotalMessage(string UserNameReceived, string agencyName, Int32? page, Int32? size,bool isRead=false)
        {
            // Uses the unpaged route whenever either page or size is null.
            if (!page.HasValue || !size.HasValue)
            {
                return await _service.GetAsync<Int32>("pushnotify/gettotalmessage?userNameReceived=" + UserNameReceived.UrlEncode() + "&agencyName=" + agencyName.UrlEncode()+ "&isRead=" + isRead);
            }
          
            return await _service.GetAsync<Int32>("pushnotify/gettotalmessage/page/" + page + "/size/" + size + "?userNameReceived=" + UserNameReceived.UrlEncode() + "&agencyName=" + agencyName.UrlEncode()+ "&isRead=" + isRead);
        }

        /// <summary>
        /// Places menuName directly in the path as the last segment.
        /// </summary>
        public async Task<bool> ActiveMenuPush(string menuName)
        {
            return await _service.GetAsync<bool>(string.Concat("pushnotify/updateactivemenu/", menuName));
        }

        /// <summary>
        /// Appends the enum's member name as the final path segment.
        /// </summary>
        public async Task<List<PropertyTypeDTO>> GetPropTypeCentury(TranPropReportTypeEnum intType)
        {
            return await _service.GetAsync<List<PropertyTypeDTO>>(string.Concat("listings/space/proptype20/", intType));
        }

        public async Task<CenturyTransactionResponse> TransactionVOffice(TransactionVOfficeRequest request)
        {
            return await _service.PostAsync<CenturyTransactionResponse>("offices/space/apply/request", request);
        }

        /// <summary>
        /// Sends all three values in the POST body as a ChangeAndForgetPassword object and returns
        /// the server's int reply as is.
        /// </summary>
        public async Task<int> ChangePassword(string nric_no, string oldpassword, string newpassword)
        {

            return await _service.PostAsync<int>("agents/changepassword", new ChangeAndForgetPassword { NRICNo = nric_no, OldPassword = oldpassword, NewPassword = newpassword });

        }

        public async Task<int> ForgetPassword(string nric_no)
        {

            // Passes nric_no as a query value, appended directly after "nric_no=".
            return await _service.GetAsync<int>(string.Concat("agents/forgetpassword?nric_no=", nric_no));

        }

        //+++++++++COURSE REGISTER CPD ALTEMEX++++++++++++++++++++++++
        public async Task<List<CPDCourseDTOC21>> GetListCPDCourseALTEMEX()
        {

            // Reads the course list with a GET that takes no parameters.
            return await _service.GetAsync<List<CPDCourseDTOC21>>("cpdcourse/altemex");

        }

        /// <summary>
        /// Unlike the other methods, this one calls the blocking Post, so the calling thread waits
        /// for the server's bool reply.
        /// </summary>
        public bool SendMailRegisterCPDC21(SendMailRegisterCPDC21 course)
        {

            return _service.Post<bool>("cpdcourse/altemex/sendmail", course);

        }

        public async Task<MIHModuleDisableDTO> GetModuleMIH()
        {

            // Fetches the module settings with a GET that takes no parameters.
            return await _service.GetAsync<MIHModuleDisableDTO>("sec/getModuleDisable");

        }

    }
}
