// Stand-in for Mono.Android's Android.OS namespace: Bundle, Handler and AsyncTask over the stand-in's UI loop
// (StandIn.UiLoop), Build with plain values, Environment's external storage in the device's data folder.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.StandIn;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <summary>
        /// This stub returns any stored value as its ToString text. Android's Bundle returns null
        /// when the value under the key is not a string.
        /// </summary>
        public string GetString(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value != null ? value.ToString() : null;
        }

        /// <summary>
        /// Here a stored string of digits is parsed as a number. Android's getInt returns 0 for any
        /// value that is not an int.
        /// </summary>
        public int GetInt(string key)
        {
            object value;
            int result;
            return values.TryGetValue(key, out value) && value != null && int.TryParse(value.ToString(), out result) ? result : 0;
        }

        public void PutInt(string key, int value)
        {
            values[key] = value;
        }

        public void PutString(string key, string value)
        {
            values[key] = value;
        }

        internal object Get(string key)
        {
            object value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        internal void Put(string key, object value)
        {
            values[key] = value;
        }

        internal ICollection<string> Keys { get { return values.Keys; } }
    }

    /// <summary>The UI loop's looper (the only one the stand-in has).</summary>
    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts to the UI loop (the only looper the stand-in has).</summary>
    public class Handler : Java.Lang.Object
    {
        /// <summary>
        /// This stub does not need a looper on the calling thread. Android's constructor throws on
        /// a thread that has none.
        /// </summary>
        public Handler()
        {
        }

        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            UiLoop.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            UiLoop.Post(action, delayMillis);
            return true;
        }
    }

    /// <summary>OnPreExecute and OnPostExecute run on the UI loop, RunInBackground on the thread pool.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        volatile bool cancelled;
        bool started;
        bool finished;

        protected virtual void OnPreExecute() { }

        protected abstract TResult RunInBackground(params TParams[] @params);

        protected virtual void OnPostExecute(TResult result) { }

        /// <summary>A cancelled task does not hear OnPostExecute.</summary>
        public bool Cancel(bool mayInterruptIfRunning)
        {
            if (finished)
            {
                return false;
            }
            cancelled = true;
            return true;
        }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            if (started)
            {
                throw new InvalidOperationException("Cannot execute task: the task is already running or has been executed.");
            }
            started = true;
            UiLoop.BackgroundStarted();
            UiLoop.Run(() =>
            {
                try { OnPreExecute(); }
                catch { UiLoop.BackgroundCompleted(); throw; }
            });
            // Each task runs on the thread pool, so several can run at the same time. Android's
            // execute runs tasks one after another on a single background thread.
            Task.Run(() =>
            {
                TResult result = default(TResult);
                Exception error = null;
                try
                {
                    if (!cancelled)
                    {
                        result = RunInBackground(@params);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                UiLoop.Post(() =>
                {
                    try
                    {
                        finished = true;
                        if (error != null)
                        {
                            UiLoop.Report(error);
                        }
                        else if (!cancelled)
                        {
                            OnPostExecute(result);
                        }
                    }
                    finally
                    {
                        UiLoop.BackgroundCompleted();
                    }
                });
            });
            return this;
        }
    }

    public enum BuildVersionCodes
    {
        JellyBean = 16,
        N = 24,
    }

    public static class Build
    {
        public static string Brand { get { return "StandIn"; } }
        public static string Device { get { return "standin"; } }
        public static string Manufacturer { get { return "StandIn"; } }
        public static string Model { get { return "Phone"; } }
        public static string Id { get { return "STANDIN"; } }
        public static string Product { get { return "standin"; } }

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.N; } }
            public static string Sdk { get { return "24"; } }
            public static string Release { get { return "7.0"; } }
            public static string Incremental { get { return "1"; } }
        }
    }

    /// <summary>External storage is a folder in the device's data folder.</summary>
    public static class Environment
    {
        public static string DirectoryPictures { get { return "Pictures"; } }

        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = System.IO.Path.Combine(Phone.DataDir, "sdcard");
                System.IO.Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            return new Java.IO.File(ExternalStorageDirectory, type);
        }
    }
}
