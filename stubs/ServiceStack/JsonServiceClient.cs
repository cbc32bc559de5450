// Stand-in for ServiceStack.Client's JsonServiceClient: JSON over HTTP (HttpClient) with ServiceStack.Text.
// A call with a DTO alone goes to <BaseUri>json/reply/<DtoName> (GET and DELETE carry the DTO in the query string,
// POST and PUT as a JSON body); a call with a url goes to that url, relative to BaseUri unless it is absolute.
using System;
using System.Collections.Specialized;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ServiceStack.Text;

namespace ServiceStack
{
    public class JsonServiceClient
    {
        /// <summary>
        /// One HttpClient, and so one cookie store, serves every instance; ServiceStack's client
        /// keeps cookies per instance.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        public JsonServiceClient(string baseUri)
        {
            BaseUri = baseUri.EndsWith("/") ? baseUri : baseUri + "/";
        }

        public string BaseUri { get; set; }

        public NameValueCollection Headers { get; } = new NameValueCollection();

        public string UserName { get; set; }

        public string Password { get; set; }

        public Task<TResponse> GetAsync<TResponse>(IReturn<TResponse> requestDto) => GetAsync<TResponse>((object)requestDto);
        public Task<TResponse> GetAsync<TResponse>(object requestDto) => SendAsync<TResponse>(HttpMethod.Get, ReplyUrl(requestDto, true), null);
        public Task<TResponse> GetAsync<TResponse>(string relativeOrAbsoluteUrl) => SendAsync<TResponse>(HttpMethod.Get, relativeOrAbsoluteUrl, null);

        public Task<TResponse> DeleteAsync<TResponse>(string relativeOrAbsoluteUrl) => SendAsync<TResponse>(HttpMethod.Delete, relativeOrAbsoluteUrl, null);

        public Task<TResponse> PostAsync<TResponse>(IReturn<TResponse> requestDto) => PostAsync<TResponse>((object)requestDto);
        public Task<TResponse> PostAsync<TResponse>(object requestDto) => SendAsync<TResponse>(HttpMethod.Post, ReplyUrl(requestDto, false), requestDto);
        public Task<TResponse> PostAsync<TResponse>(string relativeOrAbsoluteUrl, object request) => SendAsync<TResponse>(HttpMethod.Post, relativeOrAbsoluteUrl, request);

        public Task<TResponse> PutAsync<TResponse>(IReturn<TResponse> requestDto) => PutAsync<TResponse>((object)requestDto);
        public Task<TResponse> PutAsync<TResponse>(object requestDto) => SendAsync<TResponse>(HttpMethod.Put, ReplyUrl(requestDto, false), requestDto);
        public Task<TResponse> PutAsync<TResponse>(string relativeOrAbsoluteUrl, object request) => SendAsync<TResponse>(HttpMethod.Put, relativeOrAbsoluteUrl, request);

        public TResponse Get<TResponse>(string relativeOrAbsoluteUrl) => GetAsync<TResponse>(relativeOrAbsoluteUrl).GetAwaiter().GetResult();

        public TResponse Post<TResponse>(string relativeOrAbsoluteUrl, object request) => PostAsync<TResponse>(relativeOrAbsoluteUrl, request).GetAwaiter().GetResult();

        private static string ReplyUrl(object requestDto, bool withQuery)
        {
            var url = "json/reply/" + requestDto.GetType().Name;
            var query = withQuery ? QueryStringSerializer.SerializeToString(requestDto) : null;
            return string.IsNullOrEmpty(query) ? url : url + "?" + query;
        }

        private async Task<TResponse> SendAsync<TResponse>(HttpMethod method, string relativeOrAbsoluteUrl, object body)
        {
            var url = relativeOrAbsoluteUrl.StartsWith("http://") || relativeOrAbsoluteUrl.StartsWith("https://")
                ? relativeOrAbsoluteUrl
                : BaseUri + relativeOrAbsoluteUrl.TrimStart('/');
            using var request = new HttpRequestMessage(method, url);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            foreach (string name in Headers)
                request.Headers.TryAddWithoutValidation(name, Headers[name]);
            // The Basic header goes with every request once UserName is set; ServiceStack's client
            // waits for a 401 challenge unless AlwaysSendBasicAuthHeader is on.
            if (UserName != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(UserName + ":" + Password)));
            if (body != null)
                request.Content = new StringContent(JsonSerializer.SerializeToString(body, body.GetType()), Encoding.UTF8, "application/json");

            using var response = await Http.SendAsync(request).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                throw new HttpRequestException(method + " " + url + ": " + (int)response.StatusCode + " " + response.ReasonPhrase, null, response.StatusCode);

            if (typeof(TResponse) == typeof(byte[]))
                return (TResponse)(object)await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (typeof(TResponse) == typeof(string))
                return (TResponse)(object)text;
            return JsonSerializer.DeserializeFromString<TResponse>(text);
        }
    }
}
