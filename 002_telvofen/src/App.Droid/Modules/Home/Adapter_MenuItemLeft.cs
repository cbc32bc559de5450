/*
 * Feeds the side menu from the shared HomePage.Sections list. For the unread-notifications entry,
 * it appends a count that is fetched asynchronously. Every member reads HomePage.Sections
 * directly, so changes to that list appear after NotifyDataSetChanged without building a new
 * adapter. Counts are passed on through NotificationEventWait, which Frag_MenuLeft sets from its
 * own event on each refresh.
 */
using System;
using Android.Views;
using Android.Widget;
using Android.App;
using App.Droid.Helpers;
using Shared.Menu;
using App.Droid.Modules.Common;



namespace App.Droid.Modules.Home
{
    public class Adapter_MenuItemLeft : BaseAdapter<MenuItem>
    {
		#region Properties
		private Activity context;
		public EventHandler<int>NotificationEventWait 
		{
			get;
			set;
		}
		#endregion Properties
        public Adapter_MenuItemLeft(Activity c)
        {
            this.context = c;
        }
        public override int Count
        {
			get { return HomePage.Sections.Count; }
        }

		public override Java.Lang.Object GetItem(int position)
        {
			return HomePage.Sections[position].Name;
        }

        public override long GetItemId(int position)
        {
            // Ids here are list positions, not menu ids.
            return position;
        }

		public override MenuItem this [int position] {
			get {
				return HomePage.Sections [position];
			}
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View item = convertView;
			ViewHolderListView holder = null;
			if (convertView == null) {
				item = context.LayoutInflater.Inflate (GetIdView (), null);
				holder = new ViewHolderListView ();
				holder.TextView = item.FindTextView (Resource.Id.tvTitle);
				holder.ImageView = item.FindImageView (Resource.Id.icIcon);
				item.Tag = holder;
			} else {
				holder = item.Tag as ViewHolderListView;
			}

			var menuItem = HomePage.Sections [position];
			holder.TextView.Text = menuItem.Name;
			holder.ImageView.SetImageResource (menuItem.IconMenuLeft);
			GetNotificationEachApp (holder, menuItem.Id);
			return item;
		}

		private int GetIdView()
		{
			return Resource.Layout.row_item_listview_menuleft;
		}

		/// <summary>
		/// Only the unread-notification entry gets a count. If menu activation is still in
		/// progress, this method subscribes to its completion and runs again at that point.
		/// Otherwise it checks that the menu is active and the user is logged in before starting
		/// the fetch.
		/// </summary>
		private void GetNotificationEachApp (ViewHolderListView viewHolder, int idMenu)
		{
			if (idMenu == (int)MenuEnum.NotificationUnRead) {
				if (MenuHelper.MenuActivedIsBusy) {
					MenuHelper.MenuActivedCompleted += (s, e) => {
						GetNotificationEachApp (viewHolder, idMenu);
					};
					return;
				}
				if (MenuHelper.CheckMenuIsActived(Shared.Helper.ServiceHelper.Service, MenuSession.GetMenuById(idMenu))) {
					if (Shared.Models.User.IsLogin) {
						new NotificationHelper<bool>().AsyncTask(context, (s, number) => {
							// The text is rebuilt from the menu name each time. A count of 3 shows
							// as the name plus " (3)", and a count of 0 shows the bare name.
							viewHolder.TextView.Text = MenuSession.GetMenuById(idMenu).Name + (number > 0 ? " (" + number + ")" : "");
							NotificationEventWait?.Invoke(s, number);
						});
					}
				}
			}
		}
    }
}
