/*
 * Result-dialog base with an internal validSort of three sort keys and an empty item-click hook.
 * It overrides the inherited reload and title hooks with empty bodies.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Core.App.Domain;
using Shared.UIControls;

namespace Shared.UIControls
{
    public abstract class BasePropertySearchResult : BaseDialogFragment
    {
        internal string[] validSort = new[] { "price", "all", "title" };

        #region Method

        protected virtual void InitUI()
        {
        }
        #endregion

        #region Events

        /// <summary>
        /// An override inherits the EventArgs constraint from BaseDialogFragment, so C# does not
        /// allow the where clause to be repeated.
        /// </summary>
        protected override void ReLoad_Click<T>(object sender, T e)
        {
        }

        protected override void CreatedTitle<T>(T view) 
        {
        }

        protected virtual void Item_Click<T>(object sender, T e) where T : AdapterView.ItemClickEventArgs
        {
        }
        #endregion
    }
}
