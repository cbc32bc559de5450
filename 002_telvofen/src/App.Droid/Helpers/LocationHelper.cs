using System;
using Android.App;
using Android.Content;
using Android.Locations;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     Whether the phone can tell where it is, and the question that sends the user to the location settings when not.
    /// </summary>
    public class LocationHelper
    {
        /// <summary>Raised when the question is answered: true when the user said No.</summary>
        public event EventHandler<bool> Dismissed;

        /// <summary>
        /// Any enabled provider counts, not only GPS: an empty Criteria matches every provider, and
        /// the true flag keeps only enabled ones.
        /// </summary>
        public static bool CheckLocation(Activity activity)
        {
            var locationManager = (LocationManager)activity.GetSystemService(Context.LocationService);
            return locationManager.GetProviders(new Criteria(), true).Count > 0;
        }

        /// <summary>
        /// Not cancelable, so Dismissed is raised exactly once per answer. Yes raises false right
        /// after opening the settings screen, so the caller cannot tell whether location was then
        /// turned on.
        /// </summary>
        public void BuildAlertMessageNoGps(Activity activity)
        {
            new AlertDialog.Builder(activity)
                .SetMessage("Your GPS seems to be disabled, do you want to enable it?")
                .SetCancelable(false)
                .SetPositiveButton("Yes", (s, e) =>
                {
                    activity.StartActivity(new Intent(Android.Provider.Settings.ActionLocationSourceSettings));
                    Dismissed?.Invoke(this, false);
                })
                .SetNegativeButton("No", (s, e) => Dismissed?.Invoke(this, true))
                .Show();
        }
    }
}
