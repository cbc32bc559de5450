/*
 * Concrete fragment base with two request-name constants and empty hooks for UI setup, the title,
 * reset, search, estate selection and date clicks. Subclasses override the hooks they use.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Core.App.Domain;

namespace Shared.UIControls
{
    public class BaseMyProduction : BaseFragment
    {
        #region Method
        /// <summary>
        /// Keeping the request names as constants gives every subclass the same strings.
        /// </summary>
        protected const string REQUEST_MY_PRODUCTION = "MyTransactions";
        protected const string REQUEST_MY_TEAM_TRANSACTIONS = "MyTeamTransactions";

        protected virtual void InitUI()
        {
        }

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        #endregion

        #region Events
        protected virtual void Reset_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        /// <summary>
        /// Only AdapterView.ItemSelectedEventArgs fits T, which ties this hook to selection events.
        /// </summary>
        protected virtual void HDBEstate_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void Search_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ResaleDateFrom_Click<T>(object sender, T e) where T : EventArgs
        {

        }

        protected virtual void ResaleDateTo_Click<T>(object sender, T e) where T : EventArgs
        {

        }
        #endregion
   }
}
