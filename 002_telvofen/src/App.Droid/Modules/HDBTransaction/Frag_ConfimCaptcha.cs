/*
 * Shows a dialog with a title, a message and a captcha string, and asks the user to type the
 * captcha back; the result is reported through the Dismissed event. The three values are kept in
 * the fragment's Arguments bundle. OnCreate reads them back into fields, and OnCreateView copies
 * the fields into the layout. Cancel raises Dismissed with Data false. Submit works only while the
 * network check passes, and then raises Dismissed with Data true and Text set to "True" or "False"
 * from the comparison.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Views.InputMethods;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Preferences;
using Shared.Commons;
using Shared.Helper;
using Core.App.Service;
using Core.App.Domain;
using Shared.Models;
using App.Droid.Helpers;


namespace App.Droid.Modules.HDBTransaction
{
	public class Frag_ConfimCaptcha : Android.Support.V4.App.DialogFragment
	{
		string _captcha;

		public event Commons.DialogEventHandler Dismissed;

		String _title = "Captcha Confirm";
		String _message = "The same searching criteria, please confirm by give captcha";

		/// <summary>
		/// Android recreates fragments through a parameterless constructor. The fields then come
		/// from Arguments in OnCreate, or keep their defaults if no Arguments were set.
		/// </summary>
		public Frag_ConfimCaptcha()
		{
		}

		public Frag_ConfimCaptcha(string title, string message, String captcha)
		{
			_captcha = captcha;
			_title = title;
			_message = message;
			Arguments = new Bundle();
			Arguments.PutString("captcha", captcha);
			Arguments.PutString("title", title);
			Arguments.PutString("message", message);
		}

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			if (Arguments != null) {
				_captcha = Arguments.GetString ("captcha");
				_title = Arguments.GetString ("title");
				_message = Arguments.GetString ("message");
			}
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
			this.Dialog.Window.Attributes.WindowAnimations = App.Droid.Resource.Style.DialogAnimation;
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.frag_confirm_captcha, container, false);

			// The no-title feature has to be requested before the dialog's content is attached,
			// and the content is attached only after this method returns the view.
			base.Dialog.Window.RequestFeature (Android.Views.WindowFeatures.NoTitle);
			TextView txtTitle = view.FindTextView (Resource.Id.txtTitle);
			TextView txtMessage = view.FindTextView (Resource.Id.txtMessage);
			TextView txtCaptcha = view.FindTextView (Resource.Id.txtCaptcha);
			EditText txtConfirmCaptcha = view.FindEditText (Resource.Id.txtConfirmCaptcha);
			TextView txtTitleMessage = view.FindTextView (Resource.Id.txtTitleMessage);
			Button btnOk = view.FindButton (Resource.Id.btnSubmit);
			Button btnCancel = view.FindButton (Resource.Id.btnCancel);

			txtTitle.Text = _title;
			txtMessage.Text = _message;
			txtCaptcha.Text = _captcha;
			txtTitleMessage.Visibility = ViewStates.Gone;

		
			btnCancel.Click += (s, e)=>{
				HelperCommons.SoftKeyboardHidenOrShow(this.Activity, true);
				if(Dismissed != null){
					Dismissed(this, new Commons.DialogEventArgs(){ Data = false });
				}
				Dismiss();
			};
			
			// When no network is available, the click does nothing and the dialog stays open. Data
			// is true even when the typed text does not match, so listeners must read Text to
			// learn the result.
			btnOk.Click += (sender, args) => {
				if(((INetworkConnection)ServiceHelper.Service).NetworkAvailable(true)){
					HelperCommons.SoftKeyboardHidenOrShow(this.Activity, true);
					if(Dismissed != null){
						Dismissed(this, new Commons.DialogEventArgs(){ Data = true , Text = CaptchaConfirmValid(txtConfirmCaptcha.Text, _captcha).ToString()});
					}
					Dismiss();
				}
			};
			return view;
		}


		private Boolean CaptchaConfirmValid(String confirmText, String text)
		{
			// This is an ordinal, case-sensitive comparison with no trimming. Typing "abc" for the
			// captcha "AbC" gives false, and Text becomes "False".
			if (text.Equals (confirmText)) {
				return true;
			}
			return false;
		}

	}
}
