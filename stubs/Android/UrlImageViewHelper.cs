// Stand-in for the UrlImageViewHelper component: shows the placeholder, downloads the image and sets it when it
// comes and is a picture; else the placeholder stays. Downloads are kept in memory by URL.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using Android.Graphics;
using Android.StandIn;
using Android.Widget;

namespace UrlImageViewHelper
{
    public static class UrlImageViewHelper
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        static readonly ConcurrentDictionary<string, byte[]> cache = new ConcurrentDictionary<string, byte[]>();

        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource)
        {
            Load(imageView, url, defaultResource, true);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, bool useCache)
        {
            Load(imageView, url, 0, useCache);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, ImageView.ScaleType scaleType, bool useCache)
        {
            Load(imageView, url, 0, useCache);
        }

        public static void SetUrlDrawable(this ImageView imageView, string url, int defaultResource, Action<ImageView, Bitmap, string> callback, bool useCache, int maxWidth = 0)
        {
            Load(imageView, url, defaultResource, useCache, callback);
        }

        static void Load(ImageView imageView, string url, int defaultResource, bool useCache, Action<ImageView, Bitmap, string> callback = null)
        {
            if (defaultResource != 0)
            {
                imageView.SetImageResource(defaultResource);
            }
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            imageView.Tag = new Java.Lang.String(url);
            UiLoop.BackgroundStarted();
            System.Threading.Tasks.Task.Run(async () =>
            {
                Bitmap bitmap = null;
                try
                {
                    byte[] bytes;
                    if (!useCache || !cache.TryGetValue(url, out bytes))
                    {
                        bytes = await client.GetByteArrayAsync(url);
                        cache[url] = bytes;
                    }
                    bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                }
                catch (Exception)
                {
                }
                UiLoop.Post(() =>
                {
                    try
                    {
                        var current = imageView.Tag == null ? null : imageView.Tag.ToString();
                        if (bitmap != null && current == url)
                        {
                            imageView.SetImageBitmap(bitmap);
                        }
                        if (callback != null)
                        {
                            callback(imageView, bitmap, url);
                        }
                    }
                    finally
                    {
                        UiLoop.BackgroundCompleted();
                    }
                });
            });
        }
    }
}
