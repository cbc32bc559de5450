/*
 * Declares asynchronous calls that post to or get from a URL, each returning either raw string
 * content or a value of the caller's type T.
 */
using System.Threading.Tasks;

namespace RENSAVIA.ChatProject.Client
{
    public interface IBaseApiService
    {
        Task<string> PostStringAsync(string url, object parameter = null, bool isJson = false);
        Task<T> PostAsync<T>(string url, object parameter = null, bool isJson = false);

        Task<T> GetAsync<T>(string url);

        Task<string> GetStringAsync(string url);
    }
}
