/*
 * Static helpers that send POST and GET requests through a caller-supplied HttpClient and return
 * the response body as a string, or deserialize it into T with Json.NET. The typed Post and Get
 * call PostString and GetString and then parse the body with the private ToModel extension. A
 * status outside 2xx becomes an HttpRequestException, so callers only receive a body from a
 * successful response.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client
{
    public static class ServiceHelper
    {
        public static async Task<string> PostString(HttpClient client, string url, object parameter, bool isJson = false)
        {
            try
            {
                HttpContent content;
                // Any non-null parameter is sent as JSON, even when isJson is false; isJson true
                // with a null parameter sends the JSON literal "null".
                if (isJson || parameter != null)
                {
                    var requestString = JsonConvert.SerializeObject(parameter);
                    content = new StringContent(requestString, Encoding.UTF8, "application/json");
                }
                else
                {
                    // An empty body with no JSON content type is sent only when the parameter is
                    // null and isJson is false.
                    content = new StringContent("");
                }

                HttpResponseMessage result;
                try
                {
                    result = await client.PostAsync(url, content);
                }
                catch
                {
                    // Any failure of the send itself is replaced by an HttpRequestException whose
                    // message is just the url.
                    throw new HttpRequestException(url);
                }
                if (result.IsSuccessStatusCode)
                {
                    return await result.Content.ReadAsStringAsync();
                }
                else
                {
                    // This branch runs only when IsSuccessStatusCode is false, so the appended
                    // value is always "False".
                    throw new HttpRequestException("Không thế kết nối với server:" + result.IsSuccessStatusCode);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static async Task<T> Post<T>(HttpClient client, string url, object parameter, bool isJson = false)
        {
            try
            {
                var response = await PostString(client, url, parameter, isJson);
                // Deserialization errors from ToModel are not wrapped and reach the caller as
                // Json.NET exceptions.
                return response.ToModel<T>();
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static async Task<string> GetString(HttpClient client, string url)
        {
            try
            {
                try
                {
                    HttpResponseMessage result = await client.GetAsync(url);

                    if (result.IsSuccessStatusCode)
                    {
                        return await result.Content.ReadAsStringAsync();
                    }
                    else
                    {
                        throw new HttpRequestException("Không thế kết nối với server.");
                    }
                }
                catch (HttpRequestException e)
                {
                    // HttpRequestException from the send or from the non-success branch is
                    // rethrown with the full text of the original, including its stack trace;
                    // other exceptions pass through unchanged.
                    throw new HttpRequestException(e.ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        public static async Task<T> Get<T>(HttpClient client, string url)
        {
            try
            {
                var response = await GetString(client, url);
                return response.ToModel<T>();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deserializes with Json.NET's default settings.
        /// </summary>
        private static T ToModel<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
