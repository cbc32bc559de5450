/*
 * Binds a list of menu entries to home-page rows and tints the entries that need a login while the
 * user is signed out. Rows are recycled through a view holder kept in each row's Tag. SetLogin
 * changes the login flag and asks the attached view to redraw every row, which applies the new
 * colors.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using Shared.Menu;
using Android.App;
using Shared.Models;
using App.Droid.Modules.Common;



namespace App.Droid.Modules.Home
{
    public class Adapter_MenuItem : BaseAdapter<MenuItem>
    {
        private Activity context;
        private List<MenuItem> menuItems;
        int heightLayout = 0;
        bool isLogin;
        int heightRow;

        /// <summary>
        /// hLayout is the height of the hosting layout; each row's minimum height is one fifth of
        /// it.
        /// </summary>
        public Adapter_MenuItem(Activity c, List<MenuItem> menuItems, int hLayout, int hRow, bool isLogin = false)
        {
            this.context = c;
            this.menuItems = menuItems;
            this.heightLayout = hLayout;
            this.isLogin = isLogin;
            this.heightRow = hRow;
        }
        public override int Count
        {
            get { return menuItems.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns only the entry's name. The indexer returns the whole MenuItem, and GetItemId
            // returns the entry's Id rather than its position.
            return menuItems[position].Name;
        }

        public override long GetItemId(int position)
        {
            return menuItems[position].Id;
        }

		public override MenuItem this [int position] {
			get {
				return menuItems [position];
			}
		}

		public void SetLogin(bool isLogin)
		{
			this.isLogin = isLogin;
			this.NotifyDataSetChanged ();
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View item = convertView;
			ViewHolderHomePage holder = null;
			var menuItem = menuItems [position];
			// For example, a layout height of 1000 gives rows at least 200 pixels tall; integer
			// division drops any remainder, so 1004 also gives 200.
			var height = heightLayout / 5;

			if (convertView == null) {
				item = context.LayoutInflater.Inflate (App.Droid.Resource.Layout.row_item_homepage, null);
				holder = new ViewHolderHomePage ();
				holder.TextView = item.FindTextView (Resource.Id.tvTitle);
				holder.ImageView = item.FindImageView (Resource.Id.icIcon);
				item.SetMinimumHeight (height);
				// Each time layout completes, the title is padded on the left by the icon's
				// current width plus 2 pixels, so the text starts after the icon.
				holder.ImageView.ViewTreeObserver.GlobalLayout += (s, e) => {
					holder.TextView.SetPadding (holder.ImageView.Width + 2, 0, 0, 0);
				};
				item.Tag = holder;
			} else {
				holder = item.Tag as ViewHolderHomePage;
			}

			holder.TextView.Text = menuItem.Name;
			holder.ImageView.SetImageResource (menuItem.IconHomePage);
			// Rows are recycled, so the color is set in both branches. Otherwise a reused row
			// could keep the color of the entry it showed before.
			if (menuItem.IsRequiredLogin && !isLogin) {
				holder.TextView.SetTextColor (context.Resources.GetColor (Resource.Color.menu_blue));
            } else {
                holder.TextView.SetTextColor(context.Resources.GetColor(Resource.Color.white));
            }            
			return item;
		}						
    }
}
