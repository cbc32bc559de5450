/*
 * Dialog anchored to the bottom of the screen that shows one notification's title, message and
 * time. NewInstance stores the model as JSON in the fragment arguments. OnCreateView turns that
 * JSON back into the model field and fills the three text views, so the data comes back from
 * Arguments when the fragment is recreated. OnActivityCreated sets the bottom gravity and the
 * slide animation. OnResume makes the window full width with a transparent background and closes
 * the dialog when no model was loaded.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Shared.Models.NotificationMessage;

namespace App.Droid.Modules.Notification
{
    public class Notification_Detail : Android.Support.V4.App.DialogFragment
    {
        private NotificationModel model;

        public static Notification_Detail NewInstance(NotificationModel pModel)
        {
            Notification_Detail frag = new Notification_Detail();
            frag.Arguments = new Android.OS.Bundle();
            // Arguments holds the model as a JSON string and is kept by Android across recreation,
            // so OnCreateView can always rebuild the model from it.
            frag.Arguments.PutString("model", Newtonsoft.Json.JsonConvert.SerializeObject(pModel));
            return frag;
        }

        public override void OnResume()
        {
            // The window is sized in OnResume because the dialog window exists by then: full
            // width, with height wrapping the content.
            this.Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            this.Dialog.Window.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(Android.Graphics.Color.Transparent));
            base.SetStyle((int)DialogFragmentStyle.NoFrame, Android.Resource.Style.Theme);
            base.OnResume();

            // Closes the dialog when no model was loaded from the arguments.
            if (model == null)
            {
                Dismiss();
            }
        }

        public override void OnActivityCreated(Android.OS.Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            this.Dialog.Window.Attributes.WindowAnimations = Resource.Style.BottomSheetDialogAnimation;
            this.Dialog.Window.SetGravity(GravityFlags.Bottom);
        }

        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // The model is read again from Arguments each time the view is created, not kept in
            // saved state.
            model = Newtonsoft.Json.JsonConvert.DeserializeObject<NotificationModel>(Arguments.GetString("model"));
            View view = inflater.Inflate(Resource.Layout.notification_detail, container, false);
            this.Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            Helpers.HelperControll.FindTextView(view, Resource.Id.txtMessageTitle).Text = model.MessageTitle;
            Helpers.HelperControll.FindTextView(view, Resource.Id.txtMessage).Text = model.MessageText;
            Helpers.HelperControll.FindTextView(view, Resource.Id.txtTimeRequest).Text = model.TimeRequestString;

            return view;
        }
    }
}
