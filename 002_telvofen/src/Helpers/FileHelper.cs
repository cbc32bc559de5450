using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     Lists that the screens ask the server for (categories, types, estates) kept in a file of the app's own, so that
    ///     a screen still fills its choices when the call fails.
    /// </summary>
    public static class FileHelper
    {
        public static async Task<List<T>> GetDataFromCacheAsync<T>(Context context, string key, Task<List<T>> task)
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cache", key + ".json");
            try
            {
                var data = await task;
                if (data != null)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, JsonConvert.SerializeObject(data));
                    return data;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log(ex);
            }
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<T>>(File.ReadAllText(file)) : null;
        }
    }
}
