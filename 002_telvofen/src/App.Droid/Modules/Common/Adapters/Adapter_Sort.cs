/*
 * Backs a sort-order Spinner with a list of key/text items. The closed spinner shows a fixed
 * layout that carries no item text, while the drop-down lists every option's text and marks the
 * currently selected one in blue. The Spinner passed in is read on each drop-down draw to find the
 * selection.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Shared.Commons;

namespace App.Droid.Modules.Common.Adapters
{
    public class Adapter_Sort :
        BaseAdapter<SelectListItem2>
    {
        private Activity context;
        private List<SelectListItem2> listItems;
        private Spinner spinner;

        public Adapter_Sort(Activity context, List<SelectListItem2> listItems, Spinner spinner)
        {
            this.context = context;
            // The list is kept by reference; Count and the indexer read it directly on every call.
            this.listItems = listItems;
            this.spinner = spinner;
        }

        public override int Count
        {
            get { return listItems.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns only the display text; use the indexer to get the whole item with its key.
            return listItems[position].Text;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override SelectListItem2 this[int position]
        {
            get { return listItems[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;

            if (view == null)
            {
                // The closed spinner view is inflated once and returned as is; no item text is
                // bound, so it looks the same whatever is selected.
                view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_list_item, null);
            }

            return view;
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            ViewHolder holder = null;
            if (view == null)
            {
                view = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.spinner_sort, null);

                holder = new ViewHolder();
                // The text view is looked up with the spinner_item2_Text id inside the
                // spinner_sort layout.
                holder.TextView = Helpers.HelperControll.FindTextView(view, Resource.Id.spinner_item2_Text);
                view.Tag = holder;
            }
            else
            {
                holder = view.Tag as ViewHolder;
            }

            var item = listItems[position];

            if (item != null)
            {
                // Selection is read from the spinner at draw time, so reopening the drop-down
                // after a change moves the blue highlight.
                if (spinner.SelectedItemPosition == position)
                    holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.color_Blue));
                else
                    holder.TextView.SetTextColor(Helpers.HelperCommons.GetColor(context, Resource.Color.color_TextSort));
                holder.TextView.Text = item.Text;
            }

            return view;
        }
    }
}
