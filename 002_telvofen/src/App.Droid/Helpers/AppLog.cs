/*
 * Writes a value's text to the Android debug log under one fixed tag, and writes null as "null".
 */
using Android.Util;

namespace App.Droid.Helpers
{
    public static class AppLog
    {
        private const string TAG = "=Log=";

        public static void Log(object value)
        {
            Android.Util.Log.Debug(TAG, value == null ? "null" : value.ToString());
        }
    }
}
