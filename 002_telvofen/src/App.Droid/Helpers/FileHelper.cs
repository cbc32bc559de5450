using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using Shared.Helper;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     Lists that change seldom (estates, categories, ...) kept in a file of the app's cache folder, one per key.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        ///     The service's answer, kept under key; the kept copy when the service does not answer.
        /// </summary>
        public static async Task<List<T>> GetDataFromCacheAsync<T>(Context context, string key, Task<List<T>> task)
        {
            var file = Path.Combine(context.CacheDir.Path, key + ".json");
            // A null result means the service gave no answer. An empty list is not null, so it
            // overwrites the kept copy.
            var data = await TaskHelper.Get(task);
            if (data != null)
            {
                // Each key has its own file, e.g. key "estates" gives estates.json in the cache
                // folder. Every new answer replaces the whole file.
                File.WriteAllText(file, JsonConvert.SerializeObject(data));
                return data;
            }

            // Returns null when the service gives no answer and nothing was kept before.
            if (File.Exists(file))
            {
                return JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(file));
            }
            return null;
        }
    }
}
