using Android.Content;
using Android.OS;
using App.Droid.Modules.Common;
using App.Droid.Modules.Notification;
using Shared.Models;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     What the app shows when a push comes while it is open.
    /// </summary>
    public static class AtlerGlobal
    {
        /// <summary>
        ///     The notifications are fetched again (the unread count on Home and in the left menu) and a dialog (of the
        ///     theme themesId, 0: the default) offers to open them.
        /// </summary>
        public static void CreateDialog(int themesId, Context context)
        {
            // The flag is set on the calling thread before the UI work is queued, so it is in
            // place before the dialog can appear.
            User.SetUpdateNotification(context, true);
            // Pushes arrive on a service thread; the menu update and the dialog must run on the
            // main looper.
            new Handler(Looper.MainLooper).Post(() =>
            {
                // LeftMenu is null until the home screen has built it; the dialog is shown either
                // way.
                if (HomePage.LeftMenu != null)
                {
                    HomePage.UpdateLeftMenu();
                }
                Confirmation.CreateConfirmationDialog(context, () => context.StartActivity(new Intent(context, typeof(NotificationClass))), null,
                    "You have a new message. Do you want to open?", "Message", "Open", "Cancel", themesId);
            });
        }
    }
}
