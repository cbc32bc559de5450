using Android.OS;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;

namespace App.Droid.Modules.Home
{
    /// <summary>
    ///     The line of HomePage that shows a short message (HomePage.ShowNotification); a tap hides it.
    /// </summary>
    public class Frag_Notification : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Milliseconds.
        /// </summary>
        private const int AUTO_HIDE_DELAY = 3000;

        private TextView txtMessage;
        private int shown;

        /// <summary>
        ///     When set, the next message hides by itself after a few seconds.
        /// </summary>
        public bool AutoHide { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.Layout_Notification, container, false);
            txtMessage = view.FindTextView(Resource.Id.txtMessage);
            view.Click += (s, e) => Hide();
            view.Visibility = ViewStates.Gone;
            return view;
        }

        public void Show(string message)
        {
            // A message sent before the view exists is dropped.
            if (View == null)
            {
                return;
            }

            txtMessage.Text = message;
            View.Visibility = ViewStates.Visible;
            // Each Show gets a sequence number. A delayed hide acts only if no newer message has
            // appeared, so a message shown 2 s after an auto-hiding one stays visible.
            var current = ++shown;
            if (AutoHide)
            {
                // AutoHide covers one message only and is reset here.
                AutoHide = false;
                new Handler().PostDelayed(() => { if (current == shown) Hide(); }, AUTO_HIDE_DELAY);
            }
        }

        private void Hide()
        {
            if (View != null)
            {
                View.Visibility = ViewStates.Gone;
            }
        }
    }
}
