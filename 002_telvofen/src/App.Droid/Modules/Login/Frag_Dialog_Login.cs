/*
 * Login dialog that collects a username and password and starts a login through the left menu's
 * LoginHelper. Each field has a clear button that is shown only while the field holds text. After
 * the first layout, both clear buttons are sized as squares to the password button's height, and
 * remembered credentials are filled in. The result comes back through LoginEventWait: an empty
 * message means success, so the dialog closes and raises Dismissed with the menu item given to
 * NewInstance; any other message is shown to the user. That menu item sits in a static field, so
 * the latest NewInstance call sets it for every instance.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using App.Droid.Modules.Common;
using Shared.Helper;
using Shared.Models;
using Shared.Menu;
using Android.App;
using App.Droid.Helpers;
using Shared.UIControls;
using Android.Runtime;
using Android.Graphics;
using ServiceStack.Text;
using Java.Lang;
using System.Runtime.CompilerServices;

namespace App.Droid.Modules.Login
{
    public class Frag_Dialog_Login : Shared.UIControls.BaseLogin, ViewTreeObserver.IOnGlobalLayoutListener
    {
        # region Properties

        private UserModel userLogin;
        public event Commons.DialogEventHandler Dismissed;
        private EditText txtUserName;
        private EditText txtPassword;
        private ImageButton btnClearPass;
        private ImageButton btnClearUser;

        /// <summary>
        /// Static, so it is shared by all instances and is not saved in Arguments.
        /// </summary>
        private static MenuItem nagativeContent;

        # endregion

        public Frag_Dialog_Login(){ }
        public static Frag_Dialog_Login NewInstance(MenuItem pNagativeContent)
        {
            Frag_Dialog_Login frag = new Frag_Dialog_Login();
            frag.Arguments = new Bundle();

            // Kept in the static field rather than the Bundle, so it is not restored from
            // Arguments.
            nagativeContent = pNagativeContent;
            return frag;
        }
        
        #region Override Function

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            // The window animation is set on the dialog's window before the base call.
            this.Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
            base.OnActivityCreated(savedInstanceState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // No frame and the no-title-bar theme, so the login layout fills the dialog window on
            // its own.
            base.SetStyle((int)DialogFragmentStyle.NoFrame, Android.Resource.Style.ThemeNoTitleBar);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.login, container, false);
            // NoTitle is requested here, before the dialog's content is set, which Android
            // requires for RequestFeature.
            this.Dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            HelperControll.FindButton(view, Resource.Id.btnLogin).Click += ButtonLogin_Click;
            Button btnForget = HelperControll.FindButton(view, Resource.Id.btnForgetPassword);
            if (btnForget != null)
            {
                // The forget-password button only closes the dialog.
                btnForget.Click += delegate
                {
                    Dismiss();
                };
            }

            //text field
            txtUserName = HelperControll.FindEditText(view, Resource.Id.txtUserName);
            txtPassword = HelperControll.FindEditText(view, Resource.Id.txtPassword);

            //clear text button
            btnClearUser = HelperControll.FindImageButton(view, Resource.Id.btnClearUser);
            // Invisible rather than Gone keeps the button's space, so the field does not move when
            // the button appears.
            btnClearUser.Visibility = ViewStates.Invisible;
            btnClearUser.Click += delegate
            {
                Activity.RunOnUiThread(() => { txtUserName.Text = ""; });
            };

            btnClearPass = HelperControll.FindImageButton(view, Resource.Id.btnClearPassword);
            btnClearPass.Visibility = ViewStates.Invisible;
            btnClearPass.Click += delegate
            {
                Activity.RunOnUiThread(() => { txtPassword.Text = ""; });
            };

            //change listener to hide/show clear button
            txtUserName.TextChanged += delegate
            {
                // Each keystroke sets the clear button's visibility: hidden when the field is
                // empty, shown otherwise.
                Activity.RunOnUiThread(() =>
                {
                    btnClearUser.Visibility = txtUserName.Text == "" ? ViewStates.Invisible : ViewStates.Visible;
                });
            };

            txtPassword.TextChanged += delegate
            {
                Activity.RunOnUiThread(() =>
                {
                    // Same rule for the password field and its clear button.
                    btnClearPass.Visibility = txtPassword.Text == "" ? ViewStates.Invisible : ViewStates.Visible;
                });
            };

            string username = "";
            GetUserDefault();
             
            if (!string.IsNullOrEmpty(username))
            {
                txtUserName.Text = username;
            }

            // Fires once after layout, when btnClearPass has a measured height for the square
            // sizing.
            btnClearPass.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            // Login results arrive through this event. OnDestroy removes the handler.
            HomePage.LeftMenu.LoginEventWait += LoginEventWait;
            return view;
        }

        private void GetUserDefault()
        {
        }

        protected override void ButtonLogin_Click<T>(object sender, T e)
        {
            // Already logged in: closes and reports the stored menu item without a new login.
            if (User.IsLogin)
            {
                Dismiss();
                Dismissed(this, new Commons.DialogEventArgs()
                {
                    Data = nagativeContent,
                });
                return;
            }

            //network
            if (!ServiceHelper.Service.NetworkAvailable(true))
            {
                return;
            }

            string userName = string.Empty;
            string password = string.Empty;

            //Get login info
            userName = txtUserName.Text;
            password = txtPassword.Text;
            if (!string.IsNullOrEmpty(userName))
            {
                // The username is upper-cased before use, for example "abc" becomes "ABC". The
                // password is kept exactly as typed.
                userName = userName.ToUpper();
            }

            //validate login
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                // An empty username or an empty password only shows a short message, and no login
                // starts.
                Helpers.HelperCommons.ShowMessageShort(GetString(Resource.String.mess_login_error_populate));                
                return;
            }

            // Reuses the model filled by GetRememberUser and creates one only if none exists.
            if (userLogin == null)
            {
                userLogin = new UserModel();
            }
            userLogin.Login.Username = userName;
            userLogin.Login.Password = password;


            this.Login();
        }

        protected override void Login()
        {
            // The helper runs with a progress dialog and calls the left menu's LoginSuccessfull
            // when done.
            new Home.Frag_MenuLeft.LoginHelper(Context, userLogin, HomePage.LeftMenu.LoginSuccessfull, pIsShowDialog: true).Execute();
        }

        protected override void GetRememberUser()
        {
            // Fills each field only when the remembered value is non-empty, so blank values leave
            // the text fields unchanged.
            userLogin = User.GetUser(Activity);
            if (!string.IsNullOrEmpty(userLogin.Login.Username))
            {
                txtUserName.Text = userLogin.Login.Username;
            }
            if (!string.IsNullOrEmpty(userLogin.Login.Password))
            {
                txtPassword.Text = userLogin.Login.Password;
            }
        }
        public void OnGlobalLayout()
        {
            ViewTreeObserver observer = btnClearPass.ViewTreeObserver;
            if ((int)Android.OS.Build.VERSION.SdkInt < 16)
            {
                observer.RemoveGlobalOnLayoutListener(this);
            }
            else
            {
                observer.RemoveOnGlobalLayoutListener(this);
            }
                    
            // One LayoutParams object is shared by both buttons. For example, a 48 px high
            // password button makes both buttons 48×48 with 12 px padding.
            var lpm = new LinearLayout.LayoutParams(btnClearPass.Height, btnClearPass.Height);
            btnClearPass.LayoutParameters = lpm;
            btnClearUser.LayoutParameters = lpm;
            int setpad = btnClearPass.Height / 4;
            btnClearPass.SetPadding(setpad, setpad, setpad, setpad);
            btnClearUser.SetPadding(setpad, setpad, setpad, setpad);

            // Runs after layout, so the text fields exist when the remembered values are written.
            GetRememberUser();
        }        

        #endregion

        #region Event

        public override void OnDestroy()
        {
            base.OnDestroy();
            HomePage.LeftMenu.LoginEventWait -= LoginEventWait;
        }

        private void LoginEventWait(object sender, string e)
        {
            // A null or empty message means the login succeeded. Any other text is an error shown
            // as a short message.
            if (string.IsNullOrEmpty(e))
            {
                Dismiss();
                Dismissed(this, new Commons.DialogEventArgs()
                {
                    Data = nagativeContent,
                });                
                return;
            }
            Helpers.HelperCommons.ShowMessageShort(e);
        }

        #endregion

    }
}
