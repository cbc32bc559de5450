/*
 * Adapts a list of key/text items for an Android Spinner, drawing the closed spinner and its
 * drop-down rows from two different layouts. Both constructors and every Add, AddRange and SetData
 * overload accept either SelectListItem2 or SelectListItem, and convert the latter into
 * SelectListItem2 using Value.ToString() as the key. Every mutator ends with NotifyDataSetChanged
 * so the spinner redraws. GetDropDownView reads the spinner's current selection to highlight the
 * matching row, so the Spinner passed in must be the one using this adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Views;
using Android.Widget;
using Shared.Commons;

namespace App.Droid.Modules.Common.Adapters
{
    /// <summary>
    /// Backing store is the single listItems field; Count, the indexer, GetItem and both view
    /// methods all index into it by position.
    /// </summary>
    public class Adapter_SelectListItem :
        BaseAdapter<SelectListItem2>
    {
        private Context context;
        private List<SelectListItem2> listItems;
        private Spinner spinner;
        private bool required = false;
        /// <summary>
        /// Gravity applied to drop-down row text; both constructors default it to Center when no
        /// value is passed.
        /// </summary>
        private GravityFlags poisition;
        /// <summary>
        /// Treated as a drawable resource id by GetView; 0 means no background and normal text
        /// colors.
        /// </summary>
        private int bgColor = 0;

        public Adapter_SelectListItem(Context context, List<SelectListItem2> listItems, Spinner spinner, bool required = false, GravityFlags? pos = null, int backgroundColor = 0)
        {
            this.context = context;
            // A null list becomes an empty one, so Count returns 0 and Add works without a null
            // check.
            this.listItems = listItems ?? new List<SelectListItem2>();
            this.spinner = spinner;
            this.required = required;
            this.poisition = pos ?? GravityFlags.Center;

            bgColor = backgroundColor;
        }

        /// <summary>
        /// This overload never sets bgColor, so adapters built from SelectListItem always use the
        /// non-background text colors.
        /// </summary>
        public Adapter_SelectListItem(Context context, List<SelectListItem> listItems, Spinner spinner, bool required = false, GravityFlags? pos = null)
        {
            this.context = context;
            this.listItems = listItems == null ? new List<SelectListItem2>() : listItems.Select(x => new SelectListItem2 { Key = x.Value.ToString(), Text = x.Text }).ToList();
            this.spinner = spinner;
            this.required = required;
            this.poisition = pos ?? GravityFlags.Center;
        }

        public override int Count
        {
            get { return listItems.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return listItems[position].Text;
        }

        public override long GetItemId(int position)
        {
            // The id is just the position, so ids shift whenever items are added before others or
            // the data is replaced.
            return position;
        }

        public override SelectListItem2 this[int position]
        {
            get { return listItems[position]; }
        }

        public void Add(SelectListItem2 item)
        {
            listItems.Add(item);

            NotifyDataSetChanged();
        }

        public void Add(SelectListItem item)
        {
            listItems.Add(new SelectListItem2 { Key = item.Value.ToString(), Text = item.Text });

            NotifyDataSetChanged();
        }

        public void AddRange(List<SelectListItem2> items)
        {
            listItems.AddRange(items);

            NotifyDataSetChanged();
        }

        public void AddRange(List<SelectListItem> items)
        {
            var listItems = items.Select(x => new SelectListItem2 { Key = x.Value.ToString(), Text = x.Text });

            this.listItems.AddRange(listItems.ToList());

            NotifyDataSetChanged();
        }

        public void Clear()
        {
            listItems.Clear();

            NotifyDataSetChanged();
        }

        public void SetData(List<SelectListItem2> items)
        {
            // The caller's list is stored by reference, not copied; later changes the caller makes
            // to it show up here after the next redraw.
            listItems = items;

            NotifyDataSetChanged();
        }

        public void SetData(List<SelectListItem> items)
        {
            listItems = items.Select(x => new SelectListItem2 { Key = x.Value.ToString(), Text = x.Text }).ToList();

            NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reuses a recycled row when Android passes one, keeping its ViewHolder in Tag to
            // avoid another inflate and lookup.
            View view = convertView;
            ViewHolder holder = null;
            if (view == null)
            {
                view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item, null);

                holder = new ViewHolder();

                holder.TextView = Helpers.HelperControll.FindTextView(view, Resource.Id.spinner_item_Text);

                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            var item = listItems[position];
            if (item != null)
            {
                holder.TextView.Text = item.Text;
            }

            // With required set, row 0 is shown in red as a placeholder prompt. For example,
            // required true and bgColor 0 gives red at position 0 and the main color elsewhere.
            if (required && position == 0)
                holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.redColor));
            else if (bgColor == 0)
                holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.color_Main));

            // Runs after the color choice above and overrides it: with a background set, every
            // row, including a required row 0, ends up with white text.
            if (bgColor != 0)
            {
                holder.TextView.SetBackgroundResource(bgColor);
                holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.color_White));
            }

            return view;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolder holder = null;
            if (view == null)
            {
                view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_item2, null);

                holder = new ViewHolder();
                holder.TextView = Helpers.HelperControll.FindTextView(view, Resource.Id.spinner_item2_Text);
                // Gravity is set only when the row is first inflated; recycled rows keep the value
                // set then.
                holder.TextView.Gravity = poisition;

                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            var item = listItems[position];
            if (item != null)
            {
                // The row matching the spinner's current selection is drawn white; all others use
                // the spinner text color.
                if (spinner.SelectedItemPosition == position)
                    holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.whiteColor));
                else
                    holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.color_TextSpinner));

                holder.TextView.Text = item.Text;
            }

            return view;
        }
    }
}
