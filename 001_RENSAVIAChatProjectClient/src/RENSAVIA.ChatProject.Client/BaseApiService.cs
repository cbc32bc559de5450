/*
 * Wraps one HttpClient set up with a base address and an API-key header, and passes POST and GET
 * calls to ServiceHelper, which returns either the raw body or a JSON-deserialized object. The
 * constructor creates the client once, and every request from the instance reuses it. Two private
 * helpers build a query string from key/value pairs and append it to a path.
 */
using RENSAVIA.ChatProject.Core;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client
{
    public class BaseApiService : IBaseApiService
    {
        #region Properties
        /// <summary>
        /// Header name under which the key is sent; the constructor adds it to the client's default
        /// headers.
        /// </summary>
        private const string KEY_NAME = "X-ApiKey";
        private const string KEY_VALUE = "<API_KEY>";
        #endregion Properties

        #region Contructor
        private readonly HttpClient _client;
        private readonly string _baseUrl;

        public BaseApiService(string baseUrl)
        {
            _baseUrl = baseUrl;
            // Each instance owns its own HttpClient, so the header and base address set here apply
            // only to calls made through this instance.
            _client = new HttpClient();
            _client.DefaultRequestHeaders.Add(KEY_NAME, KEY_VALUE);
            // new Uri throws if baseUrl is not a valid absolute URI; relative urls passed to the
            // methods below resolve against it.
            _client.BaseAddress = new Uri(_baseUrl);
        }
        #endregion Contructor

        #region Methods
        /// <summary>
        /// All four methods only forward to ServiceHelper with the shared client, so status and
        /// error handling live there.
        /// </summary>
        public async Task<string> PostStringAsync(string url, object parameter, bool isJson = false)
        {
            return await ServiceHelper.PostString(_client, url, parameter, isJson);
        }
        public async Task<T> PostAsync<T>(string url, object parameter, bool isJson = false)
        {
            return await ServiceHelper.Post<T>(_client, url, parameter, isJson);
        }
        public async Task<T> GetAsync<T>(string url)
        {
            return await ServiceHelper.Get<T>(_client, url);
        }
        public async Task<string> GetStringAsync(string url)
        {
            return await ServiceHelper.GetString(_client, url);
        }
        #endregion Methods
        #region Functions
        /// <summary>
        /// Example: [("a","1"),("","x"),("b","2")] builds "&amp;a=1&amp;b=2", skipping the empty
        /// key, and then drops the leading '&amp;' to give "a=1&amp;b=2". Keys and values are
        /// joined as given, without encoding.
        /// </summary>
        string CreateQuery(List<KeyValuePair<string, string>> parameters)
        {
            var str = string.Empty;
            if (parameters == null)
                return str;
            if (parameters.Count == 0)
                return str;

            foreach (var item in parameters)
            {
                if (!string.IsNullOrEmpty(item.Key))
                    str += "&" + item.Key + "=" + item.Value;
            }
            if (!string.IsNullOrEmpty(str))
                str = str.Remove(0, 1);
            return str;
        }

        string GetPathApi(string path, List<KeyValuePair<string, string>> parameters)
        {
            // A non-empty list whose keys are all empty still reaches the else branch and yields
            // "path?".
            if (parameters == null || parameters.Count == 0) return path;
            else
            {
                var param = CreateQuery(parameters);
                return string.Format("{0}?{1}", path, param);
            }
        }
        #endregion Functions
    }
}
