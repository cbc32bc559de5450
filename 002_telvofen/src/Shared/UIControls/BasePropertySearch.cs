/*
 * Abstract search-screen base that holds category lists and a code list. It declares empty hooks,
 * mostly in private and HDB pairs, for loading pickers and reacting to clicks and selections. The
 * loaders that return Task complete at once, so awaiting the base version never waits. A subclass
 * overrides the hooks it needs and wires them to its views.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Core.App.Domain;
using Shared.Menu;
using Android.Widget;

namespace Shared.UIControls
{
    public abstract class BasePropertySearch : BaseFragment
    {
        /// <summary>
        /// Six lower-case names in a protected, non-readonly field, so a subclass can replace the
        /// whole array.
        /// </summary>
        protected string[] validHideBedroom = new[] { "land sale", "landed", "industrial", "retail", "commercial", "apartment" };
        /// <summary>
        /// Holds the same six entries as validHideBedroom but is a separate array, so editing one
        /// leaves the other unchanged.
        /// </summary>
        protected string[] validHideBathroom = new[] { "land sale", "landed", "industrial", "retail", "commercial", "apartment" };

        /// <summary>
        /// The codes are stored as strings, so their leading zeros are kept.
        /// </summary>
        protected List<string> ListPrestige = new List<string>
        {
            "01",
            "02",
            "04",
            "09",
            "10",
            "11"
        };

        #region Method

        protected virtual void CreateTitle<T>(T obj) where T : View
        {
        }

        protected virtual void InitUI()
        {
        }

        protected virtual void GetDistrict()
        {
        }

        /// <summary>
        /// The size, price and bedroom loaders come as min/max pairs, each with an _HDB twin for
        /// the HDB mode.
        /// </summary>
        protected virtual void GetSizeMin()
        {
        }

        protected virtual void GetSizeMax()
        {
        }

        protected virtual void GetPriceMin()
        {
        }

        protected virtual void GetPriceMax()
        {
        }

        protected virtual void GetBedRoomMin()
        {
        }

        protected virtual void GetBedRoomMax()
        {
        }

        protected virtual void GetTenure()
        {
        }

        protected virtual void GetPriceMin_HDB()
        {
        }

        protected virtual void GetPriceMax_HDB()
        {
        }

        protected virtual void GetSizeMin_HDB()
        {
        }

        protected virtual void GetSizeMax_HDB()
        {
        }

        protected virtual void GetBedRoomMin_HDB()
        {
        }

        protected virtual void GetBedRoomMax_HDB()
        {
        }

        /// <summary>
        /// Task.FromResult(0) is already completed, so a caller awaiting the base version continues
        /// immediately.
        /// </summary>
        protected virtual Task GetPropertyCat()
        {
            return Task.FromResult(0);
        }

        protected virtual Task GetPropertyType()
        {
            return Task.FromResult(0);
        }

        protected virtual Task GetPropertyHDBCat()
        {
            return Task.FromResult(0);
        }

        protected virtual Task GetPropertyHDBType()
        {
            return Task.FromResult(0);
        }

        protected virtual Task GetHDBEstate()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Receives the selected position; the base version ignores it.
        /// </summary>
        protected virtual void GetPrivateTypeByPropertyCat(int position)
        {
        }

        protected virtual void GetHDBTypeByHDBCat(int position)
        {
        }
        #endregion

        #region Events

        /// <summary>
        /// Each event hook below is generic with a constrained args type, so one signature fits any
        /// matching event.
        /// </summary>
        protected virtual void MenuSearch_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonPrivate_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonHDB_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonReset_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonListingId_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonSearch_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        protected virtual void ButtonRentSale_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        /// <summary>
        /// Separate from BaseDialogFragment.ReLoad_Click, because this class derives from
        /// BaseFragment.
        /// </summary>
        protected virtual void Reload_Click<T>(object sender, T e) where T : EventArgs
        {
        }

        /// <summary>
        /// The ItemSelected hooks take AdapterView.ItemSelectedEventArgs, which carries the
        /// selected position.
        /// </summary>
        protected virtual void PropertyCat_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void HDBCat_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        /// <summary>
        /// Each private selection hook has an HDB twin, so the two search modes can react
        /// separately.
        /// </summary>
        protected virtual void PriceMinPrivate_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void PriceMinHDB_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void AreMinPrivate_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void AreMinHDB_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void BedRoomMinPrivate_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }

        protected virtual void BedRoomMinHDB_ItemSelected<T>(object sender, T e) where T : AdapterView.ItemSelectedEventArgs
        {
        }
        #endregion
        }
}
