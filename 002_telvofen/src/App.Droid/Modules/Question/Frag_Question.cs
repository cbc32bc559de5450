/*
 * Shows a per-user chat page in a WebView and lets that page upload a file the user picks from the
 * device. OnCreate fills the user's CeaNo into Url once, and OnCreateView configures the WebView
 * and loads it. The view passes itself to WebClient as its IWebClientLoad, so the loading, reload
 * and error methods at the end switch what is visible. When the page asks for a file, the
 * WebChrome callbacks store the page's callback and start a chooser. OnActivityResult later
 * answers that callback with a file URI and clears it.
 */
using System;
using Android.OS;
using Java.Lang;
using Java.Interop;
using Android.App;
using Android.Views;
using Android.Widget;
using Shared.Helper;
using Shared.UIControls;
using App.Droid.Modules.Common;
using System.IO;
using App.Droid.Helpers;
using Android.Content;
using Android.Webkit;
using Android.Net;
using Shared.Models;

namespace App.Droid.Modules.Question
{
	public class Frag_Question : BaseQuestion, IWebClientLoad
	{
		/// <summary>
		/// The {0} placeholder is replaced only once, in OnCreate. RetainInstance keeps the
		/// fragment across configuration changes, so OnCreate does not run again on the already
		/// formatted string.
		/// </summary>
		string Url = "https://ws.helpdesk-portal.example/api/page/chat-{0}";
		/// <summary>
		/// Kept between OnCreateView calls so a retained fragment can hand back the same view tree.
		/// </summary>
		View view;

		WebView web;
		static int FILECHOOSER_RESULTCODE = 1;
		/// <summary>
		/// mUploadMessage holds the single-URI callback from the openFileChooser overloads.
		/// mUploadMessage2 holds the URI-array callback from onShowFileChooser.
		/// </summary>
		IValueCallback mUploadMessage, mUploadMessage2;
		public class WebChrome : WebChromeClient
		{
			Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback;
			Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback2;
			public WebChrome(Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback, Action<IValueCallback, Java.Lang.String, Java.Lang.String> callback2)
			{
				this.callback = callback;
				this.callback2 = callback2;
			}
			/// <summary>
			/// [Export] makes these methods visible to Java under these exact names, which is how
			/// the WebView finds the openFileChooser overloads.
			/// </summary>
			[Export]
			public void openFileChooser(IValueCallback uploadMsg)
			{
				callback(uploadMsg, null, null);
			}
			[Export]
			public void openFileChooser(IValueCallback uploadMsg, Java.Lang.String acceptType)
			{
				callback(uploadMsg, acceptType, null);
			}
			[Export]
			public void openFileChooser(IValueCallback uploadMsg, Java.Lang.String acceptType, Java.Lang.String capture)
			{
				callback(uploadMsg, acceptType, capture);
			}
			[Export]
			public bool onShowFileChooser(WebView webView, IValueCallback uploadMsg, FileChooserParams fileChooserParams)
			{
				callback2(uploadMsg, null, null);
				// Returning true tells the WebView that the app will answer uploadMsg.
				// OnActivityResult does this by calling OnReceiveValue.
				return true;
			}
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);
			Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.SensorPortrait;
			HomePage.LastSelectedSection = (int)Shared.Menu.MenuEnum.Question;
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// For example, with CeaNo 42, "chat-{0}" becomes "chat-42".
			Url = string.Format(Url, Shared.Models.User.CurrentUser.LoginResponse.CeaNo);
			RetainInstance = true;
		}
		public static Frag_Question NewInstance()
		{
			return new Frag_Question { Arguments = new Bundle() };
		}
		Android.Widget.TextView textErrorLoad;
		public App.Droid.Modules.Common.Loading loading;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// A view can have only one parent, so the retained view is detached from its old
			// container before it is returned again.
			if (view != null)
			{
				var parent = view.Parent as ViewGroup;
				if (parent != null)
				{
					parent.RemoveView(view);
				}

			}
			try
			{
				base.OnCreateView(inflater, container, savedInstanceState);
				view = inflater.Inflate(Resource.Layout.frag_question, null);

			}
			catch { }
			loading = new Loading(view, Resource.Id.linearRefresh);
			loading.ReLoadEvent += Loading_ReLoadEvent;


			textErrorLoad = view.FindViewById<TextView>(Resource.Id.textErrorLoad);
			web = view.FindViewById<WebView>(Resource.Id.web);

			web.Settings.JavaScriptEnabled = true;
			web.Settings.BuiltInZoomControls = true;
			web.Settings.SetSupportZoom(true);
			web.Settings.UseWideViewPort = true;
			web.Settings.LoadWithOverviewMode = true;
			
			textErrorLoad.Text = "Can not load data from :" + Url;
			textErrorLoad.Visibility = ViewStates.Gone;
			web.SetWebViewClient(new WebClient(this));
			// Both lambdas open the same ACTION_GET_CONTENT chooser for any MIME type and share
			// one request code. They differ only in which callback field they fill; acceptType and
			// capture are not used.
			web.SetWebChromeClient(
							new WebChrome((uploadMsg, acceptType, capture) =>
							{
								mUploadMessage = uploadMsg;
								Intent i = new Intent(Intent.ActionGetContent);
								i.AddCategory(Intent.CategoryOpenable);
								i.SetType("*/*");

								StartActivityForResult(
										Intent.CreateChooser(i, "File Chooser"),
										FILECHOOSER_RESULTCODE);
							}, (uploadMsg2, acceptType2, capture2) =>
							{
								mUploadMessage2 = uploadMsg2;
								Intent i = new Intent(Intent.ActionGetContent);
								i.AddCategory(Intent.CategoryOpenable);
								i.SetType("*/*");

								StartActivityForResult(
										Intent.CreateChooser(i, "File Chooser"),
										FILECHOOSER_RESULTCODE);
							}));
			
			web.LoadUrl(Url);
			CreateTitle(view);
			return view;
		}
		public override void OnActivityResult(int requestCode, int resultCode, Intent intent)
		{
			if (requestCode == FILECHOOSER_RESULTCODE)
			{
				if (null != mUploadMessage)
				{
					// The result is null when the user cancels or the intent carries no data, and
					// the page then receives null.
					var result = intent == null || resultCode != (int)Result.Ok ? null : intent.Data;
					if (result != null)
					{
						var pathToIntent = HelperCommons.GetPathToImage(Activity, result);
						var mResult = Android.Net.Uri.FromFile(new Java.IO.File(pathToIntent));
						
						mUploadMessage.OnReceiveValue(mResult);
					}
					else
					{
						mUploadMessage.OnReceiveValue(null);
					}
				}

				if (null != mUploadMessage2)
				{
					var result = intent == null || resultCode != (int)Result.Ok ? null : intent.Data;
					if (result != null)
					{
						var pathToIntent = HelperCommons.GetPathToImage(Activity, result);
						try
						{
							Android.Net.Uri mResult = Android.Net.Uri.FromFile(new Java.IO.File(pathToIntent));

							mUploadMessage2.OnReceiveValue(new Android.Net.Uri[] { mResult });
						}
						catch(System.Exception ex)
						{
							// The exception is logged, and null is still delivered so the page's
							// callback gets an answer.
							XamarinLog.Logger.LogException(ex, Xamarin.Insights.Severity.Warning);
							mUploadMessage2.OnReceiveValue(null);
						}
					}
					else
					{
						mUploadMessage2.OnReceiveValue(null);
					}
				}

				// Both callbacks are cleared so a later result with the same request code cannot
				// reach one that was already answered.
				mUploadMessage = null;
				mUploadMessage2 = null;
			}
		}
		private void Loading_ReLoadEvent(object sender, EventArgs e)
		{
			web.LoadUrl(Url);
		}
		protected override void CreateTitle<T>(T view)
		{
			if (view != null)
			{
				new Title(this, view, Resource.Id.layoutTitle, true, true, true,
					0, 0, GetString(Resource.String.title_help), false, GravityFlags.Center);
			}
		}

		/// <summary>
		/// The loading indicator and the WebView are shown one at a time; ShowError also shows the
		/// prepared error text.
		/// </summary>
		public void ShowLoading()
		{
			loading.Show();
			web.Visibility = ViewStates.Gone;
		}

		public void HideLoading()
		{
			loading.Hide();
			web.Visibility = ViewStates.Visible;
		}

		public void ShowReload()
		{
			loading.ShowReload();
		}

		public void ShowError()
		{
			web.Visibility = ViewStates.Gone;
			loading.Hide();
			textErrorLoad.Visibility = ViewStates.Visible;
		}
	}
}
