/*
 * Shows the details of one CPD course in a dialog and lets the user register for it. NewInstance
 * puts the course id in the arguments bundle, OnCreate parses it back, and OnResume closes the
 * dialog if the id is still zero. OnCreateView builds the toolbar, the loading panel and the
 * register button, then InitUI fetches the course and fills the fields. The button stays hidden
 * until that fetch succeeds. Register_Click sends the registration and, depending on the response
 * code, opens a payment web dialog, shows a message or confirms success. RegisterSuccess is raised
 * on success and also when the payment dialog closes.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using App.Droid.Modules.Common;
using Core.App.Domain;
using Shared.Helper;
using Shared.Models;
using Shared.Models.Training;
using Xamarin;
using Fragment = Android.Support.V4.App.DialogFragment;

namespace App.Droid.Modules.Training
{
    public class Frag_Training_Register : Fragment
    {
        private View view;
        /// <summary>
        /// Zero means there is no usable id. A failed parse in OnCreate leaves it at zero.
        /// </summary>
        private decimal CourseId = 0;
        private CPDCourseDTO course;
        private Loading loading;

        private Button btnRegister;

        /// <summary>
        /// Raised with "Registered Successfully" for response code 4, and with a null message when
        /// the payment dialog is dismissed.
        /// </summary>
        public EventHandler<string> RegisterSuccess;

        public override void OnResume()
        {
            base.OnResume();
            // Covers arguments that were missing or unparsable, which left CourseId at zero.
            if (CourseId == 0)
            {
                Dismiss();
            }
        }

        public static Frag_Training_Register NewInstance(decimal pCourseId)
        {
            var frag = new Frag_Training_Register
            {
                Arguments = new Bundle()
            };
            // Bundle has no decimal entry, so the id travels as text and is parsed back in
            // OnCreate.
            frag.Arguments.PutString("CourseId", pCourseId.ToString());
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A null Arguments passes a null string. TryParse then fails and sets CourseId to 0.
            decimal.TryParse(Arguments?.GetString("CourseId"), out CourseId);
            SetStyle(StyleNoFrame, Android.Resource.Style.ThemeNoTitleBar);
        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The dialog window exists by this point in the lifecycle, so its animation style can
            // be set here.
            Dialog.Window.Attributes.WindowAnimations = Resource.Style.DialogAnimation;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The title feature is requested before the dialog's content is set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            view = inflater.Inflate(Resource.Layout.Dialog_TrainingRegister, null);
            var ctl = HelperControll.FindView(view, Resource.Id.Training_Register_body);
            // Loading switches between its own status area and the body container ctl.
            loading = new Loading(view, Resource.Id.Training_Register_Loading, ctl);
            // A retry reruns InitUI against the view stored in the field.
            loading.ReLoadEvent += ReloadPage;

            btnRegister = HelperControll.FindButton(view, Resource.Id.TrainingRegister_btnRegister);
            btnRegister.Click += (s, e) =>
            {
                Register_Click(s, e);
            };

            // Kept hidden until a course has loaded; HideLoading makes it visible.
            btnRegister.Visibility = ViewStates.Gone;
            CreateTitle(view);
            InitUI(view);
            return view;
        }

        private void ReloadPage(object sender, EventArgs e)
        {
            InitUI(view);
        }

        private async void InitUI(View view)
        {
            // ShowLoading also hides the register button, so a retry starts without it.
            ShowLoading();

            #region wrong
            // Retrying cannot help without an id, so the reload handler is removed and only the
            // message stays.
            if (CourseId == 0 || view == null)
            {
                loading.ShowReload("Error! Not found Course.");
                loading.RemoveEvent();
                return;
            }
            #endregion

            // The reload handler is kept here, so the user can retry once a connection is back.
            if (!ServiceHelper.Service.NetworkAvailable())
            {
                loading.ShowReload(GetString(Resource.String.load_no_data_connection));
                return;
            }

            // Service failures are reported through IsException rather than handled here.
            var taskResult = await TaskHelper.GetResult(ServiceHelper.Service.GetCPDCourseByID(CourseId));
            if (!taskResult.IsException)
            {
                course = taskResult.GetResult<CPDCourseDTO>();
                if (course != null)
                {
                    HideLoading();

                    HelperControll.FindTextView(view, Resource.Id.Register_Content).Text = course.Course_Topics;
                    HelperControll.FindTextView(view, Resource.Id.Register_Description).TextFormatted = Html.FromHtml(course.Description);
                    // Each missing date shows as empty. Set dates show day, abbreviated month,
                    // four-digit year and 12-hour time with AM/PM.
                    HelperControll.FindTextView(view, Resource.Id.Register_StartDate).Text = course.CourseDate == null ? "" : course.CourseDate.Value.ToString("dd-MMM-yyyy hh:mm tt");
                    HelperControll.FindTextView(view, Resource.Id.Register_EndDate).Text = course.CourseEndDate == null ? "" : course.CourseEndDate.Value.ToString("dd-MMM-yyyy hh:mm tt");
                    HelperControll.FindTextView(view, Resource.Id.Register_ClosingDate).Text = course.ClosingDate == null ? "" : course.ClosingDate.Value.ToString("dd-MMM-yyyy hh:mm tt");
                    HelperControll.FindTextView(view, Resource.Id.Register_Lecturer).Text = course.LecturerName;
                    HelperControll.FindTextView(view, Resource.Id.Register_Venue).Text = course.Venue;
                    // Null numeric fields fall back to 0 before formatting. For example, 3 CPD
                    // points shows as "3 hours".
                    HelperControll.FindTextView(view, Resource.Id.Register_Type).Text = TrainingModel.GetTypeCPD(course.CPDType == null ? 0 : course.CPDType.Value);
                    HelperControll.FindTextView(view, Resource.Id.Register_CPDPoint).Text = string.Format("{0} hours", (course.CPD_Points == null ? 0 : course.CPD_Points.Value).ToString());
                    HelperControll.FindTextView(view, Resource.Id.Register_MinReqHrs).Text = string.Format("{0} hours", (course.MinReqHrs == null ? 0 : course.MinReqHrs.Value).ToString());
                    // A fee of 0 shows "Free Register". A fee of 25.5 becomes "$25.50", using two
                    // decimals in the shared culture.
                    HelperControll.FindTextView(view, Resource.Id.Register_Fee).Text = GetFeeString(course.CourseFee == null ? 0 : course.CourseFee.Value);
                    HelperControll.FindTextView(view, Resource.Id.Register_Terms).TextFormatted = Html.FromHtml("<b>In adharence to CEA guidelines on CPD, we regret we are unable to award participants with CPD credits:</b><br /><font color='red'>+ If you attend the same CPD lesson in the same CPD cycle.</font><br /><font color ='red'>+ If you are more than 15 mins late for the course that you have registered for.</font><br /><b>We trust that we have your understanding and cooperation on this.</b>");

                    // Paid courses get a label that warns the user a payment step follows.
                    if((course.CourseFee ?? 0) == 0)
                    {
                        btnRegister.Text = "Register";
                    }
                    else
                    {
                        btnRegister.Text = "Payment & Register";
                    }
                }
                else
                {
                    // The same id would give the same empty result, so the reload handler is
                    // removed before the message is shown.
                    loading.RemoveEvent();
                    loading.ShowReload("Not found Course ID :" + CourseId);
                }
            }
            else
            {
                // On a service failure the body stays hidden and the loading panel shows its error
                // state.
                loading.ShowError();
            }
        }

        private string GetFeeString(double fee)
        {
            if (fee == 0)
            {
                return "Free Register";
            }

            return string.Format("${0}", fee.ToString("N2", Shared.Helper.Commons.CultureInfo));
        }

        private async void Register_Click(object sender, EventArgs e)
        {
            // With no network the click does nothing further here.
            if (!ServiceHelper.Service.NetworkAvailable(true))
            {
                return;
            }

            // A user who is not logged in is sent as an empty user id.
            var userId = User.IsLogin ? User.CurrentUser.LoginResponse.UserId : "";

            // The waiting dialog is closed before any result is handled, including errors.
            var waiting = new DialogLoading("waiting for register...");
            var ft = FragmentManager.BeginTransaction();
            waiting.Show(ft, "dialog_fragment_wait");

            var taskResult = await TaskHelper.GetResult(ServiceHelper.Service.RegisterCourseForAgent(CourseId, userId));

            waiting.Dismiss();

            if (taskResult.IsException)
            {
                HelperCommons.ShowMessageShort(GetString(Resource.String.load_error));
                return;
            }

            var response = taskResult.GetResult<ResponseResult>();

            if (response == null)
            {
                HelperCommons.ShowMessageShort("Register not success.");
                return;
            }

            // Code 0 carries a payment link in TextLink. Codes 1 and 2 carry message text in
            // TextLink. Code 4 means success. Any other code is ignored.
            switch (response.Code)
            {
                case 0:
                    if (string.IsNullOrWhiteSpace(response.TextLink))
                    {
                        HelperCommons.ShowMessageShort("Not found link to payment");
                    }
                    else
                    {
                        RedirectLink(response.TextLink);
                    }
                    break;
                case 1:
                    HelperCommons.ShowMessageShort(response.TextLink);
                    break;
                case 2:
                    HelperCommons.ShowMessageShort(response.TextLink);
                    break;
                case 4:
                    // Both callbacks are empty, so the dialog only informs the user.
                    Confirmation.ConfirmationDialog(Context,
                    () =>
                    {
                        //yes
                    },
                    () =>
                    {
                        //no
                    }, "Registered Successfully!", "Message", "OK", "", true, false);
                    // Raised right after the confirmation is shown, without waiting for the user
                    // to close it.
                    RegisterSuccess?.Invoke(null, "Registered Successfully");
                    break;
            }
        }

        private void RedirectLink(string linkPage)
        {
            if (string.IsNullOrWhiteSpace(linkPage))
            {
                return;
            }

            var dlWebView = new DialogWebView(linkPage, title: "REGISTER - PAYMENT", iconId: 0, isClear: true, isWDSTools: true, isCreditCard: true, isSupport: true);
            // Uses the host activity's support manager, unlike the waiting dialog, which uses this
            // fragment's FragmentManager.
            var transaction = Activity.SupportFragmentManager.BeginTransaction();
            dlWebView.Show(transaction, "OpenWebBrowser");

            // Fires on any close of the web dialog, with no check of the payment outcome.
            dlWebView.Dismissed += (s, a) => {

                RegisterSuccess?.Invoke(null, null);
            };
        }

        private void ShowLoading()
        {
            loading.Show();
            btnRegister.Visibility = ViewStates.Gone;
        }

        private void HideLoading()
        {
            loading.Hide();
            btnRegister.Visibility = ViewStates.Visible;
        }

        private void CreateTitle(View view)
        {
            // The back icon on the left closes this dialog.
            var title = new Title(this, view, Resource.Id.Vm_Toolbar, true, true, false, Resource.Drawable.ic_back, 0, "REGISTER COURSE");
            title.btnLeft.Click += (s, a) =>
            {
                Dismiss();
            };
        }
    }
}
