using Android.Widget;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     The views of one row of a list, kept in the row's Tag.
    /// </summary>
    public class ViewHolder : Java.Lang.Object
    {
        public TextView TextView { get; set; }
    }

    public class ViewHolderListView : ViewHolder
    {
        public ImageView ImageView { get; set; }
    }

    public class ViewHolderHomePage : ViewHolder
    {
        public ImageView ImageView { get; set; }
    }
}
