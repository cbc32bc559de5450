// Stand-in for Xamarin.Insights (crash and usage reporting): it keeps nothing and sends nothing.
using System;
using System.Collections.Generic;

namespace Xamarin
{
    public static class Insights
    {
        public enum Severity
        {
            Warning,
            Error,
        }

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// The apiKey and context go unused here; only the flag is set.
        /// </summary>
        public static void Initialize(string apiKey, Android.Content.Context context)
        {
            IsInitialized = true;
        }

        public static void Report(Exception exception, Severity warningLevel)
        {
        }

        public static void Track(string trackIdentifier, IDictionary<string, string> table)
        {
        }

        public static void TrackTime(string identifier)
        {
        }

        public static void Identify(string uid, IDictionary<string, string> table)
        {
        }
    }
}
