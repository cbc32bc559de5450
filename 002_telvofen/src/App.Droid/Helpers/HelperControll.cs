/*
 * Opens the phone dialer, an SMS screen or an email chooser for a given number or address, and
 * wraps FindViewById in typed extension methods for views and activities. The three public
 * ConnectIntent entry points all lead to one private overload, which builds an intent for the
 * chosen IntentAction and passes empty strings for the templates it was not given. Each Find
 * extension calls one of two private Get<T> overloads. These return null for id 0, log a lookup
 * that finds nothing, and turn a failed cast into a logged null. Problems are shown to the user
 * through HelperCommons short messages or logged through XamarinLog, and none of them reach the
 * caller as an exception.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Telephony;
using Android.Views;
using Android.Widget;

namespace App.Droid.Helpers
{
    /// <summary>
    ///     Helper for find view in the layout.
    /// </summary>
    public static class HelperControll
    {
        /// <summary>
        /// The switch below has cases only for Phone, Message and Email, so passing OpenLink ends
        /// without starting any activity.
        /// </summary>
        public enum IntentAction
        {
            Phone = 10,
            Message = 20,
            Email = 30,
            OpenLink = 40
        }

        /// <summary>
        /// Sends the phone number with a prefilled SMS body; the email subject and body slots stay
        /// empty.
        /// </summary>
        public static void ConnectIntentSMS(Context context, string phoneNumber, string templateBody)
        {
            ConnectIntent(context, phoneNumber, IntentAction.Message, templateBody, "", "");
        }

        /// <summary>
        /// Sends the address with a subject and body; an empty subject or body is later replaced by
        /// placeholder text.
        /// </summary>
        public static void ConnectIntentEmail(Context context, string emaillAddress, string subjectTemp, string bodyTemp)
        {
            ConnectIntent(context, emaillAddress, IntentAction.Email, "", subjectTemp, bodyTemp);
        }

        /// <summary>
        /// Takes no templates, so an Email action started from here always gets the placeholder
        /// subject and body.
        /// </summary>
        public static void ConnectIntent(Context context, string elementString, IntentAction intentAction)
        {
            ConnectIntent(context, elementString, intentAction, "", "", "");
        }

        /// <summary>
        /// Does nothing when the target string is null or empty, before touching the context or any
        /// system service.
        /// </summary>
        private static void ConnectIntent(Context context, string elementString, IntentAction intentAction, string smsBodyTemp, string emailSubjectTemp, string emailBodyTemp)
        {
            if (string.IsNullOrEmpty(elementString))
            {
                return;
            }

            Intent intent = null;

            // Composite format filled with scheme and target, e.g. "tel" and "12345" give
            // "tel:12345".
            string uri = "{0}:{1}";

            // This catch-all swallows any exception from GetSystemService, Uri.Parse or
            // StartActivity, so callers get no sign of failure except the messages shown below.
            try
            {
                switch (intentAction)
                {
                    case IntentAction.Phone:
                        TelephonyManager telMgr = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
                        // The dialer is opened only when the SIM reports Ready; any other state
                        // shows a message and no intent is started.
                        if (telMgr.SimState != SimState.Ready)
                        {
                            HelperCommons.ShowMessageShort("SIM is not available");
                        }
                        else
                        {
                            // ActionDial opens the dialer with the number filled in but does not
                            // place the call.
                            intent = new Intent(Intent.ActionDial);
                            uri = string.Format(uri, "tel", elementString);
                            intent.SetData(Android.Net.Uri.Parse(uri));
                            context.StartActivity(intent);
                        }
                        break;
                    case IntentAction.Message:
                        //start sms activity
                        intent = new Intent(Intent.ActionView);
                        intent.SetType("vnd.android-dir/mms-sms");

                        uri = string.Format(uri, "address", elementString);
                        // The messaging app receives the number through this "address" extra on
                        // the mms-sms typed intent.
                        intent.PutExtra("address", elementString);
                        // The sms_body extra is added only when a body template was given, leaving
                        // the message field empty otherwise.
                        if (!string.IsNullOrEmpty(smsBodyTemp))
                        {
                            intent.PutExtra("sms_body", smsBodyTemp);
                        }

                        context.StartActivity(intent);

                        break;
                    case IntentAction.Email:
                        //start email activity
                        intent = new Intent(Intent.ActionSend);
                        intent.SetType("message/rfc822");
                        // ExtraEmail expects an array of recipients, so the single address is
                        // wrapped in a one-element array.
                        intent.PutExtra(Intent.ExtraEmail, new string[] { elementString });
                        // An empty subject or body is replaced by fixed placeholder text instead
                        // of being sent blank.
                        intent.PutExtra(Intent.ExtraSubject, string.IsNullOrEmpty(emailSubjectTemp) ? "subject of email" : emailSubjectTemp);
                        intent.PutExtra(Intent.ExtraText, string.IsNullOrEmpty(emailBodyTemp) ? "body of email" : emailBodyTemp);
                        // This inner catch shows the message when StartActivity throws. Without
                        // it, the outer catch would swallow the exception with no message.
                        try
                        {
                            // The chooser lets the user pick among the apps that handle
                            // message/rfc822.
                            context.StartActivity(Intent.CreateChooser(intent, "Send mail..."));
                        }
                        catch (Exception)
                        {
                            HelperCommons.ShowMessageShort("There are no email clients installed");
                        }

                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        ///     Get element with id.
        /// </summary>
        /// <returns>generic view element.</returns>
        /// <param name="view">View.</param>
        /// <param name="id">Identifier.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        private static T Get<T>(View view, int id) where T : View
        {
            // An id of 0 returns null at once, with no lookup and no log entry.
            if (id == 0)
            {
                return null;
            }

            try
            {
                // The cast sits inside the try: a view of another type throws InvalidCastException
                // and yields a logged null. A null result casts without error.
                var item = (T)view.FindViewById(id);
                if (item == null)
                {
                    // A missing view is logged as an ArgumentNullException carrying the id, and
                    // null is still returned.
                    XamarinLog.Logger.LogException(new ArgumentNullException(id.ToString()));
                }
                return item;
            }
            catch (InvalidCastException ex)
            {
                XamarinLog.Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the View overload, this one casts after the null check and catches every
        /// exception type, logging it and returning null.
        /// </summary>
        private static T Get<T>(Android.App.Activity context, int id) where T : View
        {
            if (id == 0)
            {
                return null;
            }
            try
            {
                var item = context.FindViewById(id);
                if (item == null)
                {
                    XamarinLog.Logger.LogException(new ArgumentNullException(id.ToString()));
                }
                return (T)item;
            }
            catch (Exception ex)
            {
                XamarinLog.Logger.LogException(ex);
                return null;
            }
        }

        //for View
        public static TextView FindTextView(this View view, int id)
        {
            // Each View extension here only fixes T for Get<T>. A null result may mean id 0, an id
            // not found, or a view of another type, and only the last two are logged.
            return Get<TextView>(view, id);
        }

        public static Switch FindSwitch(this View view, int id)
        {
            return Get<Switch>(view, id);
        }

        public static Button FindButton(this View view, int id)
        {
            return Get<Button>(view, id);
        }

        public static ImageButton FindImageButton(this View view, int id)
        {
            return Get<ImageButton>(view, id);
        }

        public static EditText FindEditText(this View view, int id)
        {
            return Get<EditText>(view, id);
        }

        public static LinearLayout FindLinearLayout(this View view, int id)
        {
            return Get<LinearLayout>(view, id);
        }

        public static FrameLayout FindFrameLayout(this View view, int id)
        {
            return Get<FrameLayout>(view, id);
        }

        public static RelativeLayout FindRelativeLayout(this View view, int id)
        {
            return Get<RelativeLayout>(view, id);
        }

        public static ScrollView FindScrollView(this View view, int id)
        {
            return Get<ScrollView>(view, id);
        }

        public static ListView FindListView(this View view, int id)
        {
            return Get<ListView>(view, id);
        }

        public static GridView FindGridView(this View view, int id)
        {
            return Get<GridView>(view, id);
        }

        public static Spinner FindSpinner(this View view, int id)
        {
            return Get<Spinner>(view, id);
        }

        public static ProgressBar FindProgressBar(this View view, int id)
        {
            return Get<ProgressBar>(view, id);
        }

        public static SeekBar FindSeekBar(this View view, int id)
        {
            return Get<SeekBar>(view, id);
        }

        public static ImageView FindImageView(this View view, int id)
        {
            return Get<ImageView>(view, id);
        }

        public static Android.Support.V4.View.ViewPager FindViewPager(this View view, int id)
        {
            // The pager comes from the Android support library, so T here is its ViewPager type.
            return Get<Android.Support.V4.View.ViewPager>(view, id);
        }

        public static View FindView(this View view, int id)
        {
            // With T as View the cast cannot fail, so null here comes only from id 0 or an id not
            // found.
            return Get<View>(view, id);
        }

        public static ToggleButton FindToggleButton(this View view, int id)
        {
            return Get<ToggleButton>(view, id);
        }

        public static CheckBox FindCheckBox(this View view, int id)
        {
            return Get<CheckBox>(view, id);
        }

        //for Activity
        public static TextView FindTextView(this Android.App.Activity activity, int id)
        {
            // The Activity extensions use the Activity overload of Get<T>. This group has no
            // Switch, ViewPager, ToggleButton or CheckBox variant, so those views need the View
            // overloads.
            return Get<TextView>(activity, id);
        }

        public static Button FindButton(this Android.App.Activity activity, int id)
        {
            return Get<Button>(activity, id);
        }

        public static ImageButton FindImageButton(this Android.App.Activity activity, int id)
        {
            return Get<ImageButton>(activity, id);
        }

        public static EditText FindEditText(this Android.App.Activity activity, int id)
        {
            return Get<EditText>(activity, id);
        }

        public static LinearLayout FindLinearLayout(this Android.App.Activity activity, int id)
        {
            return Get<LinearLayout>(activity, id);
        }

        public static FrameLayout FindFrameLayout(this Android.App.Activity activity, int id)
        {
            return Get<FrameLayout>(activity, id);
        }

        public static RelativeLayout FindRelativeLayout(this Android.App.Activity activity, int id)
        {
            return Get<RelativeLayout>(activity, id);
        }

        public static ScrollView FindScrollView(this Android.App.Activity activity, int id)
        {
            return Get<ScrollView>(activity, id);
        }

        public static ListView FindListView(this Android.App.Activity activity, int id)
        {
            return Get<ListView>(activity, id);
        }

        public static GridView FindGridView(this Android.App.Activity activity, int id)
        {
            return Get<GridView>(activity, id);
        }

        public static Spinner FindSpinner(this Android.App.Activity activity, int id)
        {
            return Get<Spinner>(activity, id);
        }

        public static ProgressBar FindProgressBar(this Android.App.Activity activity, int id)
        {
            return Get<ProgressBar>(activity, id);
        }

        public static SeekBar FindSeekBar(this Android.App.Activity activity, int id)
        {
            return Get<SeekBar>(activity, id);
        }

        public static ImageView FindImageView(this Android.App.Activity activity, int id)
        {
            return Get<ImageView>(activity, id);
        }

        public static View FindView(this Android.App.Activity activity, int id)
        {
            // Same rules as the View version: with T as View, a null result comes only from id 0
            // or an id not found.
            return Get<View>(activity, id);
        }
    }
}
