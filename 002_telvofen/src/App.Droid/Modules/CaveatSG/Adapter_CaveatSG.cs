/*
 * Fills one list row per model of the loader, reading the loader's list at each call so that newly
 * loaded pages appear after NotifyDataSetChanged. The area and rate columns switch between their
 * sqft and sqm variants by the loader's IsSqft.
 */
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using App.Droid.Helpers;
using Shared.Models.CaveatSG;

namespace App.Droid.Modules.CaveatSG
{
    /// <summary>
    ///     The rows of Frag_CaveatSG_DialogResult: one CaveatSGModel each, area and rate in sqft or in sqm as the loader's
    ///     request asks.
    /// </summary>
    public class Adapter_CaveatSG : BaseAdapter
    {
        private readonly Activity context;
        private readonly CaveatSGLoader itemLoader;

        public Adapter_CaveatSG(Activity context, CaveatSGLoader itemLoader)
        {
            this.context = context;
            this.itemLoader = itemLoader;
        }

        public override int Count
        {
            // Follows the loader's list as it grows page by page.
            get { return itemLoader.Models.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the position, not the model, so callers read the models from the loader.
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled row is reused, and every field is set again each time, so no text from an
            // earlier row stays behind.
            var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.CaveatSG_Result_ListView_Item, null);
            var item = itemLoader.Models[position];

            view.FindTextView(Resource.Id.txtCol1).Text = item.Column1;
            view.FindTextView(Resource.Id.txtCol2).Text = item.Column2;
            // Column3 holds HTML markup and is shown formatted.
            view.FindTextView(Resource.Id.txtCol3).TextFormatted = Html.FromHtml(item.Column3);
            // Column8 and Column4 are the sqft values, and Column81 and Column41 are the sqm
            // values.
            view.FindTextView(Resource.Id.txtCol8).Text = itemLoader.IsSqft ? item.Column8 : item.Column81;
            view.FindTextView(Resource.Id.txtCol4).Text = itemLoader.IsSqft ? item.Column4 : item.Column41;
            view.FindTextView(Resource.Id.txtCol5).Text = item.Column5;
            view.FindTextView(Resource.Id.txtCol6).Text = item.Column6;
            view.FindTextView(Resource.Id.txtCol7).Text = item.Column7;
            return view;
        }
    }
}
