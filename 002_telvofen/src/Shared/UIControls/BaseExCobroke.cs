/*
 * Fragment base with an SMS message template, an empty title hook and a factory for a small
 * request holder whose fields start as empty strings.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Core.App.Service;
using Shared.UIControls;

namespace Shared.UIControls
{
    public abstract class BaseExCobroke : BaseFragment
    {
        /// <summary>
        /// string.Format fills {0} with the one-time code.
        /// </summary>
        protected const string STRING_MESSAGE_FROMAT = "Message From Sample Realty Mobie Office: Please use OTP {0} to Login Ex-Cobroke module.";

        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        protected string GetTitle()
        {
            return "";
        }

        protected RequestSender RegisterRequestMessage()
        {
            return new RequestSender();
        }
        #endregion

        #region Inner Type

        /// <summary>
        /// Every property starts non-null, so reading one before it is assigned never yields null.
        /// </summary>
        protected class RequestSender
        {
            public RequestSender()
            {
                MessageText = "";
                StringApp = "";
                StringSender = "";
            }

            public string MessageText { get; set; }

            public string StringApp { get; set; }

            public string StringSender { get; set; }
        }
        #endregion
    }
}
