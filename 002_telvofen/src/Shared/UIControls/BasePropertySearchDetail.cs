/*
 * Dialog base that offers text and URL formatters for property details, plus empty hooks for SMS
 * and call clicks. Each formatter is a single string.Format call, and only GetProjectName handles
 * null or empty input.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using App.Droid.Modules.Common;
using Core.App.Domain;
using ServiceStack;

namespace Shared.UIControls
{
    public abstract class BasePropertySearchDetail : DialogFragment
    {
        /// <summary>
        /// Both templates pass through RENSAVIAService.OnHost once, when the class is first used,
        /// and stay cached in static fields.
        /// </summary>
        private static readonly string FORMAT_URLCEALogo = Shared.Helper.RENSAVIAService.OnHost(@"http://ams3.vendor.example/ListingSGV2/Images/CEALogo/{0}.png");
        private static readonly string FORMAT_URL_IMAGE = Shared.Helper.RENSAVIAService.OnHost("http://ams3.vendor.example/ListingSGV2/listingimage/{0}/{1}/{2}/{3}");

        /// <summary>
        /// The explicit values let 1 and 2 cast to rent and sale.
        /// </summary>
        public enum PropertyFor
        {
            rent = 1,
            sale = 2
        };

        internal string GetURLCEALogo(string ceaNo)
        {
            return string.Format(FORMAT_URLCEALogo, ceaNo);
        }

        internal string GetURLImage(decimal idImage, string CEAReg, string CEALicense)
        {
            // The fourth placeholder is always 0. idImage prints as a decimal, so 12m gives "12"
            // and 12.50m gives "12.50".
            return string.Format(FORMAT_URL_IMAGE, idImage, CEAReg, CEALicense, 0);
        }

        internal string GetProjectName(string projectName, string streetName, string districtName)
        {
            // Falls back to the street when the project name is null or empty: (null, "Main St",
            // "09") gives "Main St (D09)". An empty district leaves a trailing space.
            return string.Format("{0} {1}", string.IsNullOrEmpty(projectName) ? streetName : projectName, string.IsNullOrEmpty(districtName) ? "" : String.Format("(D{0})", districtName));
        }

        internal string GetPropertyFor(string propertyType, string propertyFor)
        {
            return string.Format("{0} For {1}", propertyType, propertyFor);
        }

        internal string GetAskingPrice(double askingPrice)
        {
            // "#,0" groups thousands and rounds to whole units, so 1234567.6 gives "$1,234,568"
            // under a comma-grouping culture.
            return String.Format("${0}", askingPrice.ToString("#,0"));
        }

        internal string GetAskingPricePSF(double askingPrice, string formatString="#,#")
        {
            // With the default "#,#", 1234.4 gives "$1,234", while 0 gives just "$" because #
            // prints no digit for zero.
            return String.Format("${0}", askingPrice.ToString(formatString));
        }

        internal string GetBedorBathroom(int number)
        {
            return String.Format("{0}", number);
        }

        internal string GetSize(double size)
        {
            // 1200.4 gives "1,200 SQFT".
            return String.Format("{0} SQFT", size.ToString("#,0"));
        }

        internal string GetCEALicense(string ceaLicense)
        {
            return string.Format("License No.: {0}", ceaLicense);
        }

        internal string GetCEAReg(string ceaReg)
        {
            return string.Format("CEA Reg: {0}", ceaReg);
        }

        #region Method

        protected virtual void InitUI()
        {
           
        }
        #endregion

        #region Events

        protected virtual void SendSMSAgent_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void CallAgent_Click<T>(object sender, T e) where T : EventArgs
        {
        }
        #endregion
    }
}
