using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using App.Droid.Helpers;
using Shared.Helper;
using Shared.Models;
using Shared.UIControls;
using System.Collections.Generic;
using System.IO;

namespace App.Droid.Modules.Common
{
    public class AreaAndRate
    {
        public static List<Shared.Commons.SelectListItem2> GetList()
        {
            // A new list on each call, so callers may change it freely; each unit passes the same
            // string for both arguments.
            return new List<Shared.Commons.SelectListItem2>()
            {
                new Shared.Commons.SelectListItem2("SQFT", "SQFT"),
                new Shared.Commons.SelectListItem2("SQM", "SQM"),
            };
        }
    }

    public class Confirmation
    {

        /// <summary>
        ///     Display a confirmation dialog
        /// </summary>
        /// <param name="context">Android context</param>
        /// <param name="yesFunction">Set listener for Yes button</param>
        /// <param name="noFunction">Set listener for No button</param>
        /// <param name="message">Confirmation message</param>
        /// <param name="title">Dialog title of confirmation</param>
        /// <param name="buttonYes">Caption of Yes button on confirmation dialog</param>
        /// <param name="buttonNo">Caption of No button on confirmation dialog</param>
        /// <param name="showButtonYes">Enable or disable visibility of yes button</param>
        /// <param name="showButtonNo">Enable or disable visibility of no button</param>
        public static void ConfirmationDialog(Android.Content.Context context, YesFunction yesFunction,
            NoFunction noFunction, string message, string title, string buttonYes, string buttonNo,
            bool showButtonYes = true, bool showButtonNo = true)
        {
            // Passes themesId 0 so this overload always uses the default theme.
            CreateConfirmationDialog(context, yesFunction, noFunction, message, title, buttonYes, buttonNo, 0, showButtonYes, showButtonNo);
        }

        /// <summary>
        ///     Display a confirmation dialog
        /// </summary>
        /// <param name="context">Android context</param>
        /// <param name="yesFunction">Set listener for Yes button</param>
        /// <param name="noFunction">Set listener for No button</param>
        /// <param name="message">Confirmation message</param>
        /// <param name="title">Dialog title of confirmation</param>
        /// <param name="buttonYes">Caption of Yes button on confirmation dialog</param>
        /// <param name="buttonNo">Caption of No button on confirmation dialog</param>
        /// <param name="themesId">Themes id</param>
        /// <param name="showButtonYes">Enable or disable visibility of yes button</param>
        /// <param name="showButtonNo">Enable or disable visibility of no button</param>
        public static Android.App.AlertDialog CreateConfirmationDialog(Android.Content.Context context, YesFunction yesFunction = null,
            NoFunction noFunction = null, string message = "", string title = "",
            string buttonYes = "", string buttonNo = "", int themesId = 0, bool showButtonYes = true, bool showButtonNo = true)
        {
            AlertDialog.Builder builder;

            // A themesId of 0 means no theme was chosen, so the builder uses the context's default
            // theme.
            if (themesId != 0)
            {
                builder = new AlertDialog.Builder(context, themesId);
            }
            else
            {
                builder = new AlertDialog.Builder(context);
            }

            var theTitle = string.Empty;
            var theButtonYes = "Yes";
            var theButtonNo = "No";
            theTitle = title;
            // A null or empty caption falls back to "Yes" or "No", but the title has no fallback
            // and is shown as given.
            if (!string.IsNullOrEmpty(buttonYes))
                theButtonYes = buttonYes;
            if (!string.IsNullOrEmpty(buttonNo))
                theButtonNo = buttonNo;


            builder.SetTitle(theTitle);
            // Cancelable, so the back key closes the dialog without calling yesFunction or
            // noFunction; callers cannot count on one of them running.
            builder.SetMessage(message).SetCancelable(true);
            if (showButtonYes)
            {
                builder.SetPositiveButton(theButtonYes, delegate
                {
                    // The callbacks default to null; the button then just closes the dialog.
                    if (yesFunction != null)
                        yesFunction();
                });
            }

            // If both showButtonYes and showButtonNo are false, the dialog has no buttons and can
            // only be closed by cancelling it.
            if (showButtonNo)
            {
                builder.SetNegativeButton(theButtonNo, delegate
                { 
                    if (noFunction != null)
                        noFunction();
                });
            }

            var alert = builder.Create();
            // The dialog is already showing when it is returned; the caller can keep it to dismiss
            // it later.
            alert.Show();
            return alert;
        }

        public delegate void YesFunction();

        public delegate void NoFunction();

    }

}
