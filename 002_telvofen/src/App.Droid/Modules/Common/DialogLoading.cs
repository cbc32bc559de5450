using Android.OS;
using Android.Views;
using App.Droid.Helpers;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     A waiting dialog with a message (Processing... when none is given), shown while the app waits for an answer.
    /// </summary>
    public class DialogLoading : Android.Support.V4.App.DialogFragment
    {
        private readonly string message;

        public DialogLoading(string message = null)
        {
            this.message = message;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            var view = inflater.Inflate(Resource.Layout.Dialog_Loading, null);
            if (!string.IsNullOrEmpty(message))
            {
                view.FindTextView(Resource.Id.DialogLoading_Message).Text = message;
            }
            return view;
        }
    }
}
