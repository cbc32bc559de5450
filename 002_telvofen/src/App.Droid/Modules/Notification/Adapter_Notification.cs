using Android.App;
using Android.Widget;
using System.Collections.Generic;
using Shared.Models.NotificationMessage;
using App.Droid.Helpers;
using Android.Graphics.Drawables;
using Android.Graphics;
using Java.Lang;
using Shared.Models;
using ServiceStack;
using System;
using ServiceStack.Text;

namespace App.Droid.Modules.Notification
{
    /// <summary>
    /// Binds notification rows: title, text and time, grey text and the state drawable for read
    /// rows, black text and the selectable drawable for unread ones.
    /// </summary>
    public class Adapter_Notification : Android.Widget.BaseAdapter
    {

        # region Properties

        List<NotificationModel> items;
        private Activity context;
        private Drawable backgroundIsRead;
        private Drawable backgroundIsNotRead;
        private Color colorIsRead;
        private Color colorIsNotRead;

        # endregion

        #region Constructor

        public Adapter_Notification(Activity context, List<NotificationModel> items)
        {
            this.items = items;
            this.context = context;

            this.backgroundIsRead = Helpers.HelperCommons.GetDrawable(context, Resource.Drawable.list_background_state);
            this.backgroundIsNotRead = Helpers.HelperCommons.GetDrawable(context, Resource.Drawable.list_background_selectable);

            this.colorIsRead = Helpers.HelperCommons.GetColor(context, Resource.Color.gray_as_label);
            this.colorIsNotRead = Helpers.HelperCommons.GetColor(context, Resource.Color.black);
        }

        /// <summary>
        /// Rows are recycled, so one inflated cell can show many items over time.
        /// </summary>
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            ViewHolderNotification holder = null;

            NotificationModel item = items[position];

            Android.Views.View view = convertView;

            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.cell_notification, null);

                holder = new ViewHolderNotification();
                holder.Message = Helpers.HelperControll.FindTextView(view, Resource.Id.txtMessage);
                holder.MessageTime = Helpers.HelperControll.FindTextView(view, Resource.Id.txtTimeRequest);
                holder.Title = Helpers.HelperControll.FindTextView(view, Resource.Id.txtMessageTitle);
                holder.Image = Helpers.HelperControll.FindImageView(view, Resource.Id.ivLeft);

                // The holder rides on the view's Tag, so a recycled row reuses its looked-up
                // controls instead of searching the layout again.
                view.Tag = holder;

            }
            else
            {
                holder = view.Tag as ViewHolderNotification;
            }
            if (item != null)
            {
                holder.Message.Text = item.MessageText;
                holder.MessageTime.Text = item.TimeRequestString;
                holder.Title.Text = item.MessageTitle;

                // Both branches set the colour and the background, because a recycled row still
                // carries the state of the item it showed before.
                if (item.IsRead)
                {
                    holder.Message.SetTextColor(Color.Gray);
                    holder.Title.SetTextColor(Color.Gray);
                    Helpers.HelperCommons.SetBackgroundDrawable(holder.Image, this.backgroundIsRead);
                }
                else
                {
                    holder.Message.SetTextColor(Color.Black);
                    holder.Title.SetTextColor(Color.Black);
                    Helpers.HelperCommons.SetBackgroundDrawable(holder.Image, this.backgroundIsNotRead);
                }

            }


            return view;
        }

        #endregion

        /// <summary>
        /// Keeps the caller's list itself, not a copy, so the caller must not change it except
        /// through this method.
        /// </summary>
        public void SetData(List<NotificationModel> newItems)
        {

            this.items = newItems;
            this.NotifyDataSetChanged();
        }

        #region Override Function

        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// The position doubles as the id, so ids change whenever the list is replaced or
        /// reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        #endregion

        
    }

    /// <summary>
    /// Derives from Java.Lang.Object because View.Tag only holds Java objects.
    /// </summary>
    public class ViewHolderNotification : Java.Lang.Object
    {
        public Android.Widget.TextView Message { get; set; }
        public Android.Widget.TextView MessageTime { get; set; }
        public Android.Widget.TextView Title { get; set; }
        public Android.Widget.ImageView Image { get; set; }
    }
}
