/*
 * Abstract fragment base that declares empty hooks for UI setup, the title, and loading flat
 * types, streets and estates. It also declares hooks for reset, search, estate selection and
 * date-range clicks.
 */
using System;
using System.Threading.Tasks;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using App.Droid;
using Core.App.Domain;

namespace Shared.UIControls
{
    public abstract class BaseHDBTransaction : BaseFragment
    {							      
        #region Method

        protected virtual void InitUI() 
        {
        }

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        protected virtual void GetFlatType()
        {
        }

        protected virtual void GetStreets()
        {            
        }

        /// <summary>
        /// Marked async without an await, so the returned Task is already complete. An override may
        /// await inside it.
        /// </summary>
        protected virtual async Task GetHDBEstate()
        {
        }
        #endregion

        #region Events

        protected virtual void Reset_Click<T>(object sender, T e) where T : EventArgs
        {
        }      

        /// <summary>
        /// Typed to ItemSelectedEventArgs so it can be attached to an AdapterView's ItemSelected
        /// event.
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
