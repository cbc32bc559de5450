using Android.Content;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     The version of the app, as its manifest gives it.
    /// </summary>
    public static class VersionApplication
    {
        /// <summary>
        /// The versionName from the manifest; flags 0 ask for no extra package data.
        /// </summary>
        public static string GetVersionName(Context context)
        {
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        /// <summary>
        ///     The version shown to the user: name and build number.
        /// </summary>
        public static string GetVersionNumber(Context context)
        {
            // Example: versionName "1.2" with versionCode 7 gives "Version 1.2 (7)".
            var info = context.PackageManager.GetPackageInfo(context.PackageName, 0);
            return string.Format("Version {0} ({1})", info.VersionName, info.VersionCode);
        }
    }
}
