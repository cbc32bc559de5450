/*
 * Sends SMS messages through an external HTTP gateway, queries an external co-broke transaction
 * portal, geocodes addresses with the Google Geocoding API, and forwards several lookups to the
 * class's _service client. The gateway and portal calls build a JsonServiceClient with basic
 * credentials on each call, and they turn any exception into false or null. The geocoding method
 * lets exceptions from the HTTP call propagate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core.App.Domain;
using ServiceStack;
using ServiceStack.Text;
namespace Core.App.Service
{
    public partial class PropertySearchService : IPropertySearchService
    {
        /// <summary>
        /// The country code "65" is added unless the number already starts with "84" or "65". For
        /// example, "91234567" becomes "6591234567", while "6591234567" is kept as is. The prefix
        /// check runs before the try block, so an input shorter than two characters throws instead
        /// of returning false.
        /// </summary>
        public async Task<bool> SMS_Send(string _msg, string strMobile, string _strApps, string _strSenderName)
        {
            string strMobileWithCountryCode = "65" + strMobile.Trim();
            string strFirst = strMobile.Substring(0, 2);
            if (strFirst == "84" || strFirst == "65")
            {
                strMobileWithCountryCode = strMobile.Trim();
            }
            try
            {
                var client = new JsonServiceClient("https://sms.gateway.example/sbv2api/");
                client.UserName = "<username>";
                client.Password = "<password>";
                // CreatedDate is formatted to whole seconds and parsed back, which drops
                // sub-second precision from the logged time.
                var item = new SMSEncriptDTORequest
                {
                    Apps = _strApps,
                    SenderName = _strSenderName,
                    MobileNo = strMobileWithCountryCode,
                    CreatedDate = Convert.ToDateTime(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss")),
                    Message = _msg,
                    Status = false,
                    PushNotification = false
                };
                var _result = await client.PostAsync<string>("api/AppsSMSLogs", item);
                // Success means only that the gateway returned a non-empty body. The content of
                // the reply is not inspected.
                return !string.IsNullOrEmpty(_result);

            }
            catch (Exception ex)
            {
                // Transport and gateway errors are swallowed, so callers cannot tell them apart
                // from an empty reply.
                return false;
            }
        }

        /// <summary>
        /// Defaults are written into the caller's criteria object itself: status 0, page 1, size
        /// 10, and a date range from 01-Jan-2010 to 31-Dec of the current year.
        /// </summary>
        public async Task<ExTransactionResponse> GetExTransactionPortal(ExTransactionSearch critial)
        {

            // Any supplied NameApp is replaced: an empty value becomes "RALRARIO" and any other
            // value becomes "ALTEMEX".
            critial.NameApp = string.IsNullOrEmpty(critial.NameApp) ? "RALRARIO" : "ALTEMEX";
            critial.Status = critial.Status.HasValue ? critial.Status : 0;
            critial.Page = critial.Page.HasValue ? critial.Page : 1;
            critial.Size = critial.Size.HasValue ? critial.Size : 10;
            critial.SubDateFrom = !string.IsNullOrEmpty(critial.SubDateFrom) ? critial.SubDateFrom.Trim() : "01-Jan-2010";
            critial.SubDateTo = !string.IsNullOrEmpty(critial.SubDateTo) ? critial.SubDateTo.Trim() : "31-Dec-" + DateTime.Today.Year.ToString();
            critial.LicenseNo = "LicNo=";

            // Placeholders {0} to {6} are filled in order. A null CEARegNo yields an empty value
            // through the null-conditional call. The dates are URL-encoded because they may
            // contain spaces.
            var urlParamater = "api/Extcobrokers/?LicNo=&CEARegNo={0}&Status={1}&Agency={2}&SubDateFr={3}&SubDateTo={4}&Page={5}&PageSize={6}";

            urlParamater = string.Format(urlParamater,
            critial.CEARegNo?.Trim().UrlEncode(), critial.Status.Value.ToString(), critial.NameApp, critial.SubDateFrom.Trim().UrlEncode(), critial.SubDateTo.Trim().UrlEncode(), critial.Page.Value.ToString(),
                critial.Size.Value.ToString());
            var client = new JsonServiceClient("https://portal.gateway.example/ecb/");
            client.UserName = "<username>";
            client.Password = "<password>";
            try
            {
                return await client.GetAsync<ExTransactionResponse>(urlParamater);
            }
            catch (System.Exception ex)
            {
                // Every failure returns null, so callers must check for null before reading the
                // response.
                return null;
            }
        }
        /// <summary>
        /// Forwards the criteria unchanged, with none of the defaulting done by the portal variant.
        /// </summary>
        public async Task<ExTransactionResponse> GetExTransactionAsynModify(ExTransactionSearch critial)
        {
            return await _service.PostAsync<ExTransactionResponse>("excobroke/search", critial);
        }

        /// <summary>
        /// Only keyname, Page and Size are copied into a fresh request, so any other fields on the
        /// incoming request are not sent.
        /// </summary>
        public async Task<List<string>> GetProjectList(AutoProjectName request)
        {
            return await _service.PostAsync<List<string>>(new AutoProjectName
            {
                keyname = request.keyname,
                Page = request.Page,
                Size = request.Size
            });
        }

        public async Task<List<string>> GetStreetList(AutoStreetName request)
        {
            return await _service.PostAsync<List<string>>(new AutoStreetName
            {
                keyname = request.keyname,
                Page = request.Page,
                Size = request.Size
            });
        }
        /// <summary>
        /// The expiry decision is made entirely by the server for the given OS type and version.
        /// </summary>
        public async Task<bool> CheckExpiredAppVersion(string osType, string version)
        {
            return await _service.PostAsync<bool>(new AppProperty
            {
                osType = osType,
                version = version
            });
        }

        /// <summary>
        /// A non-empty query gets " Singapore" appended, and a null address is sent as an empty
        /// query. A result is kept only if its formatted address contains "Singapore" and both lat
        /// and lng are present.
        /// </summary>
        public async Task<List<ResponseAddressGoolge>> GetAddressGoolgeMap(string address)
        {
            if (!String.IsNullOrEmpty(address))
                address = address + " Singapore";
            string _Address = string.Empty;
            string _Map_Lat = string.Empty;
            string _Map_Long = string.Empty;
            var _listAddress = new List<ResponseAddressGoolge>();
            var clientApi = new JsonServiceClient("https://maps.googleapis.com/maps/");
            var data = await clientApi.GetAsync<string>("api/geocode/json?address=" + Uri.EscapeDataString(address ?? string.Empty));
            var jsonObjects = JsonObject.Parse(data).ArrayObjects("results");
            foreach (var itemFilter in jsonObjects)
            {
                _Address = itemFilter.Get<string>("formatted_address") ?? string.Empty;
                if (!_Address.Contains("Singapore"))
                    _Address = string.Empty;
                var geometry = itemFilter.GetUnescaped("geometry");
                var locationObj = JsonObject.Parse(geometry).Object("location");
                if (locationObj != null)
                {
                    _Map_Lat = locationObj.Get<string>("lat") ?? string.Empty;
                    _Map_Long = locationObj.Get<string>("lng") ?? string.Empty;
                }
                else
                    _Map_Lat = _Map_Long = string.Empty;

                if (!string.IsNullOrEmpty(_Address) && !string.IsNullOrEmpty(_Map_Lat) && !string.IsNullOrEmpty(_Map_Long))
                {
                    _listAddress.Add(new ResponseAddressGoolge()
                    {
                        Address = _Address,
                        Map_Lat = _Map_Lat,
                        Map_Long = _Map_Long
                    });
                }
            }
            // The results are sorted alphabetically by address rather than in the geocoder's
            // relevance order.
            return _listAddress.OrderBy(x => x.Address).ToList();
        }

        /// <summary>
        /// Passes the tab name to the service and returns its string reply.
        /// </summary>
        public async Task<string> GetLatestVersionAppMobile(string nametab)
        {
            return await _service.GetAsync<string>(new FinancialCalculator()
            {
                NameTab = nametab
            });
        }

        public async Task<object> GetPageByName(string name)
        {
            return await _service.GetAsync<object>(new PageRequest()
            {
                name = name
            });
        }
    }
}
