/*
 * Static wrapper over Xamarin Insights that reports exceptions, tracks events and timings, and
 * identifies users. Every method except InitializeAsync checks IsInitialized first, so calls made
 * before initialization are dropped silently instead of failing.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Xamarin;

namespace XamarinLog
{
    public class Logger
    {
        /// <summary>
        /// Stands in for any null user field, both in the details and as the user id.
        /// </summary>
        public const string UNKNOW = "Unknow Parameter";

        /// <summary>
        /// Your API key
        /// </summary>
        const string InsightsKey = "YOUR_INSIGHTS_API_KEY";

        /// <summary>
        /// Indicates whether we're ready to accept crash reports
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                return Insights.IsInitialized;
            }
        }

        /// <summary>
        /// Calls Insights.Initialize directly and returns once it finishes; IsInitialized then
        /// reflects the outcome.
        /// </summary>
        public static void InitializeAsync(Context context)
        {
            Insights.Initialize(InsightsKey, context);
        }

        public static void LogException(Exception ex, Insights.Severity severity)
        {
            if (IsInitialized)
            {
                Insights.Report(ex, severity);
            }
        }

        /// <summary>
        /// Behaves like the two-argument overload with Severity.Error.
        /// </summary>
        public static void LogException(Exception ex)
        {
            if (IsInitialized)
            {
                Insights.Report(ex, Insights.Severity.Error);
            }
        }

        public static void TrackAsync(string identifier, Dictionary<string, string> details = null)
        {
            if (IsInitialized)
            {
                Insights.Track(identifier, details);
            }
        }

        public static void TrackTime(string identifier)
        {
            if (IsInitialized)
            {
                Insights.TrackTime(identifier);
            }
        }

        public static void Identify(string userId, Dictionary<string, string> details = null)
        {
            if (IsInitialized)
            {
                Insights.Identify(userId, details);
            }
        }

        /// <summary>
        /// The keys come from nameof, so they read AppName, UserName and OSType. A user whose
        /// UserName is null is identified by the UNKNOW text.
        /// </summary>
        public static void IdentifyAsync(UserLog user)
        {
            var details = new Dictionary<string, string>
            {
                {nameof(user.AppName), user.AppName ?? UNKNOW},
                {nameof(user.UserName), user.UserName ?? UNKNOW},
                {nameof(user.OSType), user.OSType ?? UNKNOW}
            };

            Identify(user.UserName ?? UNKNOW, details);
        }
    }
}
