/*
 * Builds the navigation drawer: the section list, a header with user name, CeaNo and a personal QR
 * code, and a login/logout button. A fresh start selects the Home section. When no user is signed
 * in, it also starts an automatic login from stored credentials through the nested LoginHelper
 * task. A successful login saves the user and refreshes the header, the notification badge and the
 * current page, then registers the device for push messages. Login state lives in static fields
 * (_LoginIsBusy, _LoginEventWait, txtUserName), so the nested task and every instance see the same
 * values.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Common;
using Android.Gms.Gcm;
using Android.Gms.Iid;

using Newtonsoft.Json;
using ZXing.Mobile;
using ZXing;
using ZXing.Common;
using Android.Graphics;
using Shared.Helper;
using RENSAVIA.ChatProject.Core;
using App.Droid.Modules.Common;
using Core.App.Domain;
using App.Droid.Helpers;

namespace App.Droid.Modules.Home
{
	public class Frag_MenuLeft : Android.Support.V4.App.Fragment 
	{
		ListView listView;
		Adapter_MenuItemLeft menuLeftAdapter;
		ImageView avatar;

		/// <summary>
		/// Static so that the nested LoginHelper, which holds no reference to the fragment, can
		/// write the header name while a login runs.
		/// </summary>
		static TextView txtUserName;
		TextView txtCeaNo;
		View btnLogout;
		TextView txtLogout;
		ImageView imgLogout;
		ImageView imgQRCore;

		/// <summary>
		/// True from a LoginHelper's OnPreExecute until its OnPostExecute; shared by all instances.
		/// </summary>
		static bool _LoginIsBusy;
		public bool LoginIsBusy {
			get { return _LoginIsBusy; }
		}

		/// <summary>
		/// Raised by LoginHelper when a login finishes, with an empty string on success or an error
		/// message otherwise.
		/// </summary>
		static EventHandler<String> _LoginEventWait;
		public EventHandler<String> LoginEventWait {
			get { return _LoginEventWait; }
			set { _LoginEventWait = value; }
		}

		/// <summary>
		/// Receives unread-notification counts. It is handed to the adapter on each refresh and is
		/// raised with 0 after logout deletes the notifications.
		/// </summary>
		public event EventHandler<int> NotificationEventWait;

		public Frag_MenuLeft ()
		{
			// Note that you can only set Arguments on the fragment
			// once, which typically is done right after construction.
			Arguments = new Bundle();
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView (inflater, container, savedInstanceState);

			View view = inflater.Inflate (App.Droid.Resource.Layout.frag_menuleft, null);
			// These views are looked up only while the field is still null, so later calls keep
			// the references from the first inflated view. txtUserName is the exception and is
			// looked up on every call.
			if (listView == null) {
				listView = view.FindListView (Resource.Id.listViewLeft);
			}
			if (menuLeftAdapter == null) {
				menuLeftAdapter = new Adapter_MenuItemLeft (this.Activity);
			}
			listView.Adapter = menuLeftAdapter;
			listView.ItemClick += (sender, args) => ListItemClicked (args.Position);
	
			txtUserName = view.FindTextView (Resource.Id.txtUserNameLeft);
			if (txtCeaNo == null) {
				txtCeaNo = view.FindTextView (Resource.Id.txtCeaNo);
			}
			if (btnLogout == null) {
				btnLogout = view.FindView (Resource.Id.btnLogout);
			}
			if (txtLogout == null) {
				txtLogout = view.FindTextView (Resource.Id.txtLogout);
			}
			if (imgLogout == null) {
				imgLogout = view.FindImageView (Resource.Id.imgLogout);
			}
			if (avatar == null) {
				avatar = view.FindImageView (Resource.Id.imageView1);
			}
			if (imgQRCore == null) {
				imgQRCore = view.FindImageView (Resource.Id.imgQRCore);
			}

			View btnEmail = view.FindView (Resource.Id.btnEmail);
			btnEmail.Click += (a, b) => GotoHelp ();

			btnLogout.Click += (s, e) => LoginOrLogOut ();
			// Runs only on a fresh start, not on restore. It selects Home, or the first section if
			// Home is absent, and tries an automatic login.
			if (savedInstanceState == null) {
				int DefaultItemMenuLeft = HomePage.Sections.FindIndex (x => x.Id == (int)Shared.Menu.MenuEnum.Home);
				if (DefaultItemMenuLeft == -1) {
					DefaultItemMenuLeft = 0;
				}
				ListItemClicked (DefaultItemMenuLeft);

				if (!Shared.Models.User.IsLogin) {
					LoginAuto ();
				}
			}

			if (Shared.Models.User.IsLogin) {
				// The QR image is only made visible here; its bitmap is generated by
				// DisplayQRCodePersonal.
				imgQRCore.Visibility = ViewStates.Visible;
				btnLogout.Visibility = ViewStates.Visible;

				txtUserName.Text = Shared.Models.User.CurrentUser.LoginResponse.UserName ?? "";
				txtCeaNo.Text = Shared.Models.User.CurrentUser.LoginResponse.CeaNo ?? "";

			} else {
				imgQRCore.Visibility = ViewStates.Gone;
				txtLogout.Text = GetString (Resource.String.login);
				txtCeaNo.Text = "";
				txtUserName.Text = "Unknown";
			}
			return view;
		}

		private void GotoHelp()
		{
			HomePage.DrawerLayout.CloseDrawer (HomePage.DrawerFragment);
			// When the last selected section id is 1000, the drawer just closes without
			// navigating.
			if (HomePage.LastSelectedSection == 1000) {
				return;
			}
			HomePage.NagativeContent (new Shared.Menu.MenuItem () { Id = (int)Shared.Menu.MenuEnum.Question, IsRequiredLogin = true });
		}

		public void ListItemClicked (int position)
		{
			HomePage.DrawerLayout.CloseDrawer (HomePage.DrawerFragment);
			// Choosing the section that is already shown only closes the drawer.
			if (HomePage.LastSelectedSection == HomePage.Sections [position].Id) {
				return;
			}
			HomePage.NagativeContent ( HomePage.Sections [position]);


		}

		public void DisplayQRCodePersonal(bool isLogin)
		{
			if (isLogin) {
				imgQRCore.Visibility = ViewStates.Visible;
				// The payload is CeaNo and NRICName in brackets, separated by a slash; for
				// example, "C1" and "N1" give "[C1/N1]". The image is 600 by 600 pixels.
				GenerateQRCodeImage (
					String.Format ("[{0}/{1}]", Shared.Models.User.CurrentUser.LoginResponse.CeaNo, Shared.Models.User.CurrentUser.LoginResponse.NRICName),
					600, 600);
			} else {
				imgQRCore.Visibility = ViewStates.Gone;
			}
		}

		public void GenerateQRCodeImage(String input, int height, int width){
			BarcodeWriter qrcodeWriter = new BarcodeWriter ();
			qrcodeWriter.Format = BarcodeFormat.QR_CODE;
			// A margin of 0 leaves no blank border around the code.
			qrcodeWriter.Options = new EncodingOptions () { 
				Margin = 0,
				Height = height,
				Width = width
			};
			Bitmap qrcodeBitmap = qrcodeWriter.Write (input);
			// Scaled with filtering off, so the module edges stay sharp instead of being blurred.
			imgQRCore.SetImageBitmap (Bitmap.CreateScaledBitmap (qrcodeBitmap, width, height, false));
		}

		public void LoginOrLogOut ()
		{
			HomePage.DrawerLayout.CloseDrawer (HomePage.DrawerFragment);
			// Logging out resets the header to anonymous and refreshes or leaves the current page.
			// It also sets the notification count to 0 and deletes the notifications on the
			// server.
			if (Shared.Models.User.IsLogin) {
				HomePage.Logout (this.Activity);

				// update information menu header
				avatar.SetImageResource (Resource.Drawable.no_user);
				txtUserName.Text = GetString (Resource.String.and_str_Anonymous);
				txtCeaNo.Text = "";
				txtLogout.Text = GetString (Resource.String.login);
				imgLogout.SetImageResource (Resource.Drawable.ic_login);

				RefreshCurrentPage ();


				Shared.Models.User.CurrentUser.NotificationNumber = 0;
				NotificationEachApp (true);


			} else {
				Shared.Menu.MenuItem itemLogin;
				Commons.DialogEventHandler LoginSuccess = null;

				// -1 means no section has been picked yet, and it is treated as Home.
				if (HomePage.LastSelectedSection == -1) {
					HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.Home;
				}
				int menuId = HomePage.LastSelectedSection;
				// From Property Search, the login target uses Home's id. From Home, it uses id
				// 999, and a successful login refreshes the home page. Any other section uses 999
				// with no callback.
				if (menuId == (int)Shared.Menu.MenuEnum.PropertySearch) {
					itemLogin = new Shared.Menu.MenuItem () { Id = (int)Shared.Menu.MenuEnum.Home, Name = "", IsRequiredLogin = true };
				} else if (menuId == (int)Shared.Menu.MenuEnum.Home) {
					itemLogin = new Shared.Menu.MenuItem () { Id = 999, Name = "", IsRequiredLogin = true };
					LoginSuccess += (s, e) => {
						Frag_Home.RefreshPage();
					};
				} else {
					itemLogin = new Shared.Menu.MenuItem () { Id = 999, Name = "", IsRequiredLogin = true };
				}

				// go to login page
				HomePage.NagativeContent(itemLogin, LoginSuccess);

			}
			// Runs after either branch, so the QR code follows the new login state.
			DisplayQRCodePersonal (Shared.Models.User.IsLogin);
		}

		public void UpdateProfile()
		{
			// Marshalled to the UI thread so that callers on other threads can use it; the avatar
			// then loads asynchronously.
			this.Activity.RunOnUiThread (()=> {
				GetAvataAgentAsync (avatar);
				txtUserName.Text = Shared.Models.User.CurrentUser.LoginResponse.UserName ?? "";
				txtCeaNo.Text = Shared.Models.User.CurrentUser.LoginResponse.CeaNo ?? "";
				btnLogout.Visibility = ViewStates.Visible;
				txtLogout.Text = GetString (Resource.String.and_str_txtLogout);
				imgLogout.SetImageResource (Resource.Drawable.ic_logout);
			});
		}

		public void RefreshListView()
		{
			NotificationEachApp (false);
		}

		/// <summary>
		/// Redrawing the side menu makes the notification row fetch a fresh count. This fragment's
		/// subscribers are also handed to the adapter. On logout, all notifications are deleted as
		/// well.
		/// </summary>
		void NotificationEachApp (bool isLogout)
		{
			if (menuLeftAdapter != null) {
				menuLeftAdapter.NotifyDataSetChanged ();
				menuLeftAdapter.NotificationEventWait = NotificationEventWait;
			}
			if (isLogout) {
				DeletedNotification ();
			}
		}

		private void RefreshCurrentPage()
		{
			if (HomePage.LastSelectedSection == (int)Shared.Menu.MenuEnum.Home) {
				this.Activity.RunOnUiThread (() => {
					Frag_Home.RefreshPage ();
				});
			} else {

				// Resets the selection to section index 0 and navigates there. The same value
				// serves as the stored section id and as a list index.
				HomePage.LastSelectedSection = 0;
				HomePage.NagativeContent (HomePage.Sections[HomePage.LastSelectedSection]);
			}
		}

		private async void GetAvataAgentAsync (ImageView iv)
		{
			if (iv != null) {
				// Builds the avatar URL from CeaNo and UserId. The no_user drawable is shown until
				// the image loads.
				String urlImage = await Shared.Helper.Commons.GetUrlAvata(Shared.Models.User.CurrentUser.LoginResponse.CeaNo, Shared.Models.User.CurrentUser.LoginResponse.UserId );
				App.Droid.Helpers.AppLog.Log(urlImage);
				App.Droid.Helpers.AppLog.Log(string.Format("CeaNo:{0};UserId: {1}; UserName: {2}; Mobile: {3}; MeberFID: {4}", 
					Shared.Models.User.CurrentUser.LoginResponse.CeaNo, 
					Shared.Models.User.CurrentUser.LoginResponse.UserId, 
					                             Shared.Models.User.CurrentUser.LoginResponse.UserName,
					Shared.Models.User.CurrentUser.LoginResponse.Mobile,
					Shared.Models.User.CurrentUser.LoginResponse.MemberFID));
				UrlImageViewHelper.UrlImageViewHelper.SetUrlDrawable (iv, urlImage, Resource.Drawable.no_user, null, true);
			}
		}

		public ListView ListView
		{
			get { return listView; }
		}

		private void LoginAuto()
		{
			var user = new Shared.Models.UserModel ();

			// The user is read before the expiry check, so the credentials tested below are the
			// ones loaded before any LogOut.
			user = Shared.Models.User.GetUser (this.Context);
			// if last login is exipred user will be log out.
			if (Shared.Models.User.LoginIsExpired (this.Context)) {
				Shared.Models.User.LogOut (this.Context);
			}



			// Automatic login needs both a stored username and a stored password. LoginHelper is
			// created without a progress dialog.
			if (user != null && !string.IsNullOrEmpty (user.Login.Username) && !string.IsNullOrEmpty (user.Login.Password)) {
				new LoginHelper (this.Context, user, LoginSuccessfull).Execute ();
			}
		}

		/// <summary>
		/// Called by LoginHelper after the server accepts the login and the device id matches. The
		/// user is saved before UpdateProfile and DisplayQRCodePersonal run, because both read
		/// Shared.Models.User.CurrentUser.
		/// </summary>
		public void LoginSuccessfull(Shared.Models.UserModel user)
		{
			XamarinLog.Logger.TrackTime ("login: " + user.Login.Username);
			XamarinLog.Logger.IdentifyAsync (new XamarinLog.UserLog () {
				AppName = AppsID.ChatProject.ToString (),
				OSType = "Android",
				UserName = user.Login.Username
			});

			Shared.Models.User.Save (user, this.Activity);
			UpdateProfile ();
			DisplayQRCodePersonal (Shared.Models.User.IsLogin);

			Shared.Models.User.SetUpdateNotification(this.Context, true);
			NotificationEachApp (false);

			RefreshCurrentPage ();

			GetCurrentUserChat ();
			UpdateRegisterDevice(user.LoginResponse.UserName, user.LoginResponse.UserId, user.LoginResponse.CeaNo);

			HomePage.UpdateLeftMenu ();
		}
			
		private static void GetCurrentUserChat()
		{
		}

		public void UpdateRegisterDevice(String userName, String NRICNo, String CEAReg)
		{
			// Without Play Services, nothing is registered. If no token is stored, RegisterToken
			// runs on a thread-pool task because it blocks while fetching. Otherwise, the stored
			// token is sent again.
			if (!Shared.Models.User.IsPlayServicesAvailable) {
				return;
			}
			var token = Shared.Models.User.GetToken (this.Activity);
			if (string.IsNullOrEmpty (token)) {
				System.Threading.Tasks.Task.Run (() => RegisterToken (userName, NRICNo, CEAReg));
				return ;
			}
			SendRegistrationToAppServer (token, userName, NRICNo, CEAReg);
		}
		/// <summary>
		/// The token is saved locally only when the server reports success. A token that has not
		/// yet been stored therefore stays unstored, and the next call fetches it again.
		/// </summary>
		private async void SendRegistrationToAppServer (string token, String userName, String NRICNo, String CEAReg)
		{
			try {
				var registerDevice = new RegisterDeviceModel (token, DeviceOS.Android, AppsID.ChatProject) {
					UserName = userName ?? "",
					NRICNo = NRICNo ?? "",
					CEAReg = CEAReg ?? "",
					DeviceBrand = Helpers.HelperCommons.GetDeviceName(),
					DeviceID = Helpers.HelperCommons.GetDeviceID(this.Context),
				};		
				bool client = await Shared.Helper.TaskHelper.Get<bool>(Shared.Helper.ServiceHelper.ChatService.CreateOrUpdateDevice(registerDevice));

				if (client) {
					// set status
					Shared.Models.User.SaveToken (token, this.Context);
				}
			}catch{

			}
		}

		/// <summary>
		/// Fetches the instance token, sends it to the app server and subscribes it to the global
		/// topic. Any exception is logged as a warning.
		/// </summary>
		private void RegisterToken(String userName, String NRICNo, String CEAReg)
		{
			object _lock = new object ();
			try{
				lock(_lock){
					// Initially this call goes out to the network to retrieve the token, subsequent calls are local.
					// R.string.gcm_defaultSenderId (the Sender ID) is typically derived from google-services.json
					// See https://developers.google.com/cloud-messaging/android/start for details on this file.
					var instanceID = Android.Gms.Iid.InstanceID.GetInstance (this.Context);
					var token = instanceID.GetToken ("YOUR_GCM_SENDER_ID", GoogleCloudMessaging.InstanceIdScope, null);
					SendRegistrationToAppServer (token, userName, NRICNo, CEAReg);
					Subscribe (token);
				}
			}catch(Exception ex){
				XamarinLog.Logger.LogException (ex, Xamarin.Insights.Severity.Warning);
			}
		}

		void Subscribe (string token)
		{
			var pubSub = GcmPubSub.GetInstance (this.Context);
			pubSub.Subscribe (token, "/topics/global", null);
		}

		/// <summary>
		/// Callers do not wait on this method. Count listeners receive 0 with a null sender once
		/// the server deletion completes.
		/// </summary>
		private async void DeletedNotification()
		{
			await Shared.Helper.TaskHelper.Get<bool>(Shared.Helper.ServiceHelper.NotificationService.DeleteAllAsync());
			if (NotificationEventWait != null) {
				NotificationEventWait (null, 0);
			}
		}

		/// <summary>
		/// Runs the login service call on a background thread and reports the result on the UI
		/// thread. A task started while another is busy cancels itself and hooks TaskCancel to
		/// _LoginEventWait, so its dialog is hidden when the running login finishes.
		/// </summary>
		public class LoginHelper : Android.OS.AsyncTask<Java.Lang.Void, Java.Lang.Void, Shared.Commons.TaskResult>
		{
			Shared.Models.UserModel userModel;
			Android.Content.Context context;
			Action<Shared.Models.UserModel> LoginSuccess;
			ProgressDialog dialog;

			public LoginHelper (Android.Content.Context ctx, Shared.Models.UserModel puserModel, Action<Shared.Models.UserModel> pLoginSuccess, bool pIsShowDialog = false)
			{
				context = ctx;
				userModel = puserModel;
				LoginSuccess = pLoginSuccess;
				// The progress dialog exists only when requested; ShowLoading and TaskCancel do
				// nothing without it.
				if (pIsShowDialog) {
					dialog = new ProgressDialog (context, Resource.Style.ProgressDialogTheme);
					dialog.SetCancelable (false);
					dialog.SetProgressStyle (ProgressDialogStyle.Spinner);
				}
			}

			protected override void OnPreExecute ()
			{
				txtUserName.Text = context.GetString (Resource.String.processing);
				ShowLoading (true);
				// Once a task is cancelled, Android calls OnCancelled instead of OnPostExecute. So
				// a cancelled task never clears _LoginIsBusy or raises _LoginEventWait; the
				// running one does.
				if (_LoginIsBusy) {
					Cancel (false);
					_LoginEventWait += TaskCancel;
				}
				_LoginIsBusy = true;
			}

			void TaskCancel (object sender, string ok)
			{
				if (dialog != null) {
					dialog.Hide ();
				}
			}

			protected override Shared.Commons.TaskResult RunInBackground (params Java.Lang.Void[] @params)
			{
				// Missing device details are filled in before the call: the Android ID as the
				// device id and "Android" as the OS type. The session id is cleared on every call.
				if (string.IsNullOrEmpty (userModel.Login.UserDeviceID)) {
					userModel.Login.UserDeviceID = Android.Provider.Settings.Secure.GetString (context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
				}
				if (string.IsNullOrEmpty (userModel.Login.OSType)) {
					userModel.Login.OSType = "Android";
				}
				userModel.Login.SessionId = "";
				userModel.Login.VersionAppCurrent = VersionApplication.GetVersionName (context);
				userModel.Login.DeviceName = Helpers.HelperCommons.GetDeviceName ();
				// Device names are cut to 50 characters; a 63-character name keeps its first 50.
				if (userModel.Login.DeviceName.Length > 50) {
					userModel.Login.DeviceName = userModel.Login.DeviceName.Substring (0, 50);
				}
				// Waiting on Result blocks this background thread, not the UI thread, until the
				// service answers.
				return Shared.Helper.TaskHelper.GetResult<UserResponse> (Shared.Helper.ServiceHelper.Service.UserLogin (userModel.Login)).Result;
			}

			protected override void OnPostExecute (Shared.Commons.TaskResult result)
			{
				ShowLoading (false);
				string message = "";
				UserResponse response = null;
				if (!result.IsException) {
					response = result.GetResult<UserResponse> ();
					if (response != null) {
						// The login counts only when the server returns this device's id. A
						// different id is reported as a deactivated device, and LoginSuccess is
						// not called.
						if (userModel.Login.UserDeviceID == response.UserDeviceID) {
							userModel.LoginResponse = response;
							if (LoginSuccess != null) {
								LoginSuccess (userModel);
							}
							message = "";
						} else {
							message = "This device has been deactivated.";
						}
					} else {
						message = context.GetString (Resource.String.and_str_LoginFailed);
					}
				} else {
					txtUserName.Text = context.GetString (Resource.String.and_str_Anonymous);
					message = context.GetString (Resource.String.and_str_ErrorConnection);
				}
				// Any failure message resets the header name to anonymous, replacing the
				// processing text set in OnPreExecute.
				if (message != "") {
					txtUserName.Text = context.GetString (Resource.String.and_str_Anonymous);
				}
				// Cleared before the event is raised, so handlers see that no login is in
				// progress.
				_LoginIsBusy = false;
				if (_LoginEventWait != null) {
					_LoginEventWait (null, message);
				}
			}

			void ShowLoading (bool isShow = false)
			{
				if (dialog == null) {
					return;
				}
				if (isShow) {
					dialog.Show ();
				} else {
					dialog.Dismiss ();
				}
			}
		}

	}
}
