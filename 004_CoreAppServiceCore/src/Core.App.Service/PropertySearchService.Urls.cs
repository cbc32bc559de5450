/*
 * Builds request URLs for a remote property service and forwards each call through the shared
 * `_service` client or ServiceStack's `HttpUtils`. Image methods pick a path from optional width
 * and height values, then download or upload raw bytes. Other methods put values into path or
 * query segments and return the deserialized result of a GET or POST. Some paths are passed to
 * `_service` as relative strings, while others are prefixed with `_service.BaseUri`. Registration
 * chains a POST with an SMS step that formats a message from the response.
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
        /// <summary>
        /// Downloads an agent image for an NRIC, which is URL-encoded before going into the path.
        /// When both width and height are set, the URL ends in /{nric}/{width}/{height}. For
        /// example, width 300 and height 200 give "image/listing/agent/{nric}/300/200". When only
        /// width is set, the height is dropped and the URL ends in /{nric}/300. A height without a
        /// width is ignored and only the NRIC is used. Returns the fetched bytes, or null when the
        /// fetch returns null.
        /// </summary>
        public byte[] GetImageAgentFromUrl(GetListImageFindAgent critial)
        {
            string url = _service.BaseUri + "image/listing/agent/";
            if (critial.width != null && critial.height != null)
            {
                url += critial.NRIC.UrlEncode() + "/" + critial.width + "/" + critial.height;
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
            else if (critial.width != null)
            {
                url += critial.NRIC.UrlEncode() + "/" + critial.width;
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
            else
            {
                url += critial.NRIC.UrlEncode();
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
        }

        /// <summary>
        /// Uses the same width/height path choice as the agent image, but keys it by listing image
        /// Id without URL-encoding. The result is returned as object, either the byte array or
        /// null.
        /// </summary>
        public object GetListingImageFromUrl(GetImageListingImage critial)
        {
            string url = _service.BaseUri + "image/listing/";
            if (critial.width != null && critial.height != null)
            {
                url += critial.Id + "/" + critial.width + "/" + critial.height;
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
            else if (critial.width != null)
            {
                url += critial.Id + "/" + critial.width;
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
            else
            {
                url += critial.Id;
                if (HttpUtils.GetBytesFromUrl(url) != null)
                    return HttpUtils.GetBytesFromUrl(url);
                else
                    return null;
            }
        }

        /// <summary>
        /// First asks the service for every image ID of the listing, then downloads each one with
        /// the shared width/height path rule. The returned list has one entry per ID in the same
        /// order as the IDs, and entries are added even when a download returns null.
        /// </summary>
        public List<byte[]> GetListingImageFromUrl(GetAllImageByListingIDForProperty critial)
        {
            List<decimal> result = _service.Get<List<decimal>>("listings/" + critial.ListingID + "/image/all");
            List<byte[]> response = new List<byte[]>();
            for (int i = 0; i < result.Count; i++)
            {
                // The base path is rebuilt on each pass, because the branches below append to
                // `url`, and reusing it would stack IDs from earlier iterations.
                string url = _service.BaseUri + "image/listing/";
                if (critial.width != null && critial.height != null)
                {
                    url += result[i] + "/" + critial.width + "/" + critial.height;
                    byte[] image = HttpUtils.GetBytesFromUrl(url);
                    response.Add(image);
                }
                else if (critial.width != null)
                {
                    url += result[i] + "/" + critial.width;
                    byte[] image = HttpUtils.GetBytesFromUrl(url);
                    response.Add(image);
                }
                else
                {
                    url += result[i];
                    byte[] image = HttpUtils.GetBytesFromUrl(url);
                    response.Add(image);
                }
            }
            if (response != null)
                return response;
            else
                return null;
        }

        /// <summary>
        /// Returns the list of image IDs for a listing, as decimals, from a relative path.
        /// </summary>
        public async Task<List<decimal>> GetListIdListingImage(decimal listingID)
        {
            string url = "listings/" + listingID + "/image/ids";
            return _service.Get<List<decimal>>(url);
        }

        /// <summary>
        /// Returns integer IDs for a project directory entry, keyed by `projectFID` in the path.
        /// </summary>
        public List<int> GetListIdByProjectFID(int projectFID)
        {
            string url = "projectdirectory/project/" + projectFID;
            return _service.Get<List<int>>(url);
        }

        /// <summary>
        /// Posts raw image bytes to the brochure image endpoint, labelled as JPEG, and returns the
        /// awaited response as object.
        /// </summary>
        public async Task<object> ConvertImageByBrocureID(byte[] image)
        {
            string url = _service.BaseUri + "brochures/image";
            return await url.PostBytesToUrlAsync(image, contentType: MimeTypes.ImageJpg);
        }

        /// <summary>
        /// Same upload as above, with the width added as an extra path segment.
        /// </summary>
        public async Task<object> ConvertImageByBrocureID(byte[] image, int width)
        {
            string url = _service.BaseUri + "brochures/image/" + width;
            return await url.PostBytesToUrlAsync(image, contentType: MimeTypes.ImageJpg);
        }

        /// <summary>
        /// Same upload as above, with width and height added as two path segments, in that order.
        /// </summary>
        public async Task<object> ConvertImageByBrocureID(byte[] image, int width, int height)
        {
            string url = _service.BaseUri + "brochures/image/" + width + "/" + height;
            return await url.PostBytesToUrlAsync(image, contentType: MimeTypes.ImageJpg);
        }

        /// <summary>
        /// Inserts the NRIC into the path without URL-encoding and returns the transactions the
        /// service lists for it.
        /// </summary>
        public async Task<List<AmsTransaction>> GetListAmsTransaction(AmsTransactionByNRIC critial)
        {
            string url = "transaction/" + critial.NRIC;
            return _service.Get<List<AmsTransaction>>(url);
        }

        /// <summary>
        /// Posts the whole submission object and returns the service's boolean reply.
        /// </summary>
        public async Task<bool> SaveEChesquesSubmission(EChesquesSubmission critial)
        {
            string url = "echeques_submission/";
            return _service.Post<bool>(url, critial);
        }

        public async Task<bool> SaveSubmissionImage(SubmissionImage critial)
        {
            // The submission's own `SubmissionId` chooses the path, and the same object is sent as
            // the body.
            string url = "submission/" + critial.SubmissionId + "/image/";
            return _service.Post<bool>(url, critial);
        }

        /// <summary>
        /// Returns the given type when it is non-empty, and returns an empty string otherwise.
        /// </summary>
        public async Task<string> GetAlGlobalProject(string type = "")
        {
            string url = _service.BaseUri + "project/all/coordinates/";
            if (type != "")
            {
                url += "?type=" + type;
                return type;
            }
            else
                return "";
        }

        public async Task<List<PropertyCat_ListingSG>> ListPropertyCat(GetListPrivateHdb request)
        {
            // `CatName` is sent as the `websiteType` query value without encoding.
            string url = "property/cats?websiteType=" + request.CatName;
            return _service.Get<List<PropertyCat_ListingSG>>(url);
        }

        /// <summary>
        /// Fetches the property types under one category ID.
        /// </summary>
        public async Task<List<PropertyType_ListingSG>> ListPropertyType(int propCatID)
        {
            string url = "property/cats/" + propCatID;
            return _service.Get<List<PropertyType_ListingSG>>(url);
        }

        public async Task<List<EstateName>> EstatenamePS()
        {
            string url = "project/estate";
            return _service.Get<List<EstateName>>(url);
        }

        public async Task<List<PostalSTPrj>> GetInfoByPostal(string postal)
        {
            // The postal code is URL-encoded, so spaces or symbols in the input cannot break the
            // query string.
            string url = "project/postal?postal=" + postal.UrlEncode();
            return _service.Get<List<PostalSTPrj>>(url);
        }

        public async Task<CoordinateClass> GetCoordinateByAddress(AddressRequest address)
        {
            // Geocodes a free-text address. The address is URL-encoded before it goes into the
            // query.
            string url = "address/?address=" + address.Address.UrlEncode();
            return _service.Get<CoordinateClass>(url);
        }

        /// <summary>
        /// Posts only the `photo` member of the request, not the whole request, to the listing's
        /// image path, using an absolute URL.
        /// </summary>
        public async Task<bool> ListingImageAdd(AddListingImage request)
        {
            string url = _service.BaseUri + "listings/" + request.Listing_Id + "/image/";
            return await _service.PostAsync<bool>(url, request.photo);
        }

        /// <summary>
        /// This path has a leading slash, unlike the other relative paths here.
        /// </summary>
        public async Task<List<RALRARIOProject>> GetAllRALRARIOProject()
        {
            string url = "/projectdirectory/all";
            return _service.Get<List<RALRARIOProject>>(url);
        }

        /// <summary>
        /// Wraps the single district in a one-item list, because this call posts a list of
        /// districts as the body.
        /// </summary>
        public async Task<List<GetStreetName>> StreetNameListByDistrict(string district)
        {
            List<string> districts = new List<string>();
            districts.Add(district);
            return _service.Post<List<GetStreetName>>("streetbydistrict", districts);
        }

        public async Task<List<ExCobrokeFilter>> ListExFilter()
        {
            string url = _service.BaseUri + "excobroke/filters";
            return _service.Get<List<ExCobrokeFilter>>(url);
        }

        /// <summary>
        /// Posts the login request, then sends an SMS to the returned phone number, with the agent
        /// name prefixed to the message. When an OTP is returned, it fills the {0} slot of
        /// `_strMsg`. For example, OTP 4821 gives "...Please use OTP 4821 to Login...". Without an
        /// OTP, the template is sent unformatted, with {0} left in place. The SMS task is not
        /// awaited, and the registration response is returned whatever the SMS step does.
        /// </summary>
        public async Task<ResponseRegisterExCobroke> ExCobrokeRegister(RegisterExCobroke request, string _strMsg = "Message From Sample Mobie Office: Please use OTP {0} to Login Ex-Cobroke module.", string _strApps = "Sample Cobroke Apps", string _strSenderName = "SampleCo.Sender")
        {
            string url = "login/";
            ResponseRegisterExCobroke response = _service.Post<ResponseRegisterExCobroke>(url, request);
            if (response.OTP != null)
                SendSMSCode("Agent Name: " + response.Name + ". " + string.Format(_strMsg, response.OTP), response.PhoneNo, _strApps, _strSenderName);
            else if (response.OTP == null)
                SendSMSCode("Agent Name: " + response.Name + ". " + _strMsg, response.PhoneNo, _strApps, _strSenderName);

            return response;
        }

        /// <summary>
        /// Wraps the CEA registration number and password into a logon body and returns the
        /// service's boolean verdict.
        /// </summary>
        public async Task<bool> ExCobrokeLogin(string CEARegNo, string password)
        {
            string url = "logon";
            ExCobrokeLogon critial = new ExCobrokeLogon()
            {
                CEARegNo = CEARegNo,
                Password = password
            };
            return _service.Post<bool>(url, critial);
        }

        /// <summary>
        /// Completes with true in every case; the message, number and sender values are not used in
        /// the body.
        /// </summary>
        async Task<bool> SendSMSCode(string _msg, string strMobile, string _strApps, string _strSenderName)
        {
            return true;
        }

        public async Task<ExTransactionResponse> ListExTransaction(ExTransactionSearch critial)
        {
            // Only `txtSearch` is URL-encoded. The page, type, district and sort values are
            // inserted as they are, so they must already be safe for a query string.
            string url = "excobroke/transaction?page=" + critial.page + "&submittedType=" + critial.submittedType + "&anBusinessDistrict=" + critial.anBusinessDistrict + "&txtSearch=" + critial.txtSearch.UrlEncode() + "&sortByType=" + critial.sortByType;
            return _service.Get<ExTransactionResponse>(url);
        }

        public async Task<ExTransactionResponse> ListExTransactionTemp(ExTransactionSearch critial)
        {
            // Uses the same endpoint as `ListExTransaction`, but sends only the page and search
            // text.
            string url = "excobroke/transaction?page=" + critial.page + "&txtSearch=" + critial.txtSearch.UrlEncode();
            return _service.Get<ExTransactionResponse>(url);
        }

        public async Task<List<string>> AutoProjectNameList(AutoProjectName request)
        {
            // The keyword is encoded; page and size set the paging window of the autocomplete
            // results.
            string url = _service.BaseUri + "autocomplete/project?q=" + request.keyname.UrlEncode() + "&page=" + request.Page + "&size=" + request.Size;
            return _service.Get<List<string>>(url);
        }

        public async Task<List<string>> AutoStreetNameList(AutoStreetName request)
        {
            // Same query shape as the project autocomplete, but on a relative street path.
            string url = "autocomplete/street?q=" + request.keyname.UrlEncode() + "&page=" + request.Page + "&size=" + request.Size;

            return _service.Get<List<string>>(url);
        }

        public async Task<bool> CheckVersionApp(string osType, string version)
        {
            // Both the OS type and the version are URL-encoded, and the service's boolean answer
            // is returned.
            string url = _service.BaseUri + "general/mobileapp/version?osType=" + osType.UrlEncode() + "&version=" + version.UrlEncode();
            return _service.Get<bool>(url);
        }

        public async Task<List<ResponseAddressGoolge>> GetAllAddressFromGoogle(string address)
        {
            // Passes the encoded address to the service's Google Maps geocode route and returns
            // its list of matches.
            string url = "geocode/googleMap?q=" + address.UrlEncode();
            return _service.Get<List<ResponseAddressGoolge>>(url);
        }

        /// <summary>
        /// Returns an empty string for null or empty input, and otherwise returns the tab name
        /// itself.
        /// </summary>
        public async Task<string> FinancialCalculator(string nametab)
        {
            string url = _service.BaseUri + "calculator/?tabname=" + nametab;
            if (nametab == "" || nametab == null)
                return "";
            else
                return nametab;
        }

        /// <summary>
        /// Returns an empty string for every input.
        /// </summary>
        public async Task<object> AboutUs(string name)
        {
            string url = _service.BaseUri + "about/?name=" + name;
            if (name == "" || name == null)
                return "";
            else
                return "";
        }

        /// <summary>
        /// Downloads a brochure image at its stored size, with only the ID in the path.
        /// </summary>
        public async Task<byte[]> GetImageBrochureByteArray(int brochure_Id)
        {
            string url = _service.BaseUri + "brochures/image/" + brochure_Id;

            return HttpUtils.GetBytesFromUrl(url);
        }

        /// <summary>
        /// Adds the width as a second path segment after the brochure ID.
        /// </summary>
        public async Task<byte[]> GetImageBrochureByteArray(int brochure_Id, int width)
        {
            string url = _service.BaseUri + "brochures/image/" + brochure_Id + "/" + width;

            return HttpUtils.GetBytesFromUrl(url);
        }

        /// <summary>
        /// Adds width then height after the brochure ID, matching the order used by the upload
        /// overloads.
        /// </summary>
        public async Task<byte[]> GetImageBrochureByteArray(int brochure_Id, int width, int height)
        {
            string url = _service.BaseUri + "brochures/image/" + brochure_Id + "/" + width + "/" + height;

            return HttpUtils.GetBytesFromUrl(url);
        }

        public async Task<List<byte[]>> GetListImageBrochureByteArray(int projectFID)
        {
            // Reads the project's selected brochure images as one deserialized list of byte arrays
            // from a single GET.
            string url = _service.BaseUri + "brochures/" + projectFID + "/image/selected";

            return _service.Get<List<byte[]>>(url);
        }
    }
}
