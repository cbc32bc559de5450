/*
 * Holds the column TextViews of one list row, up to eight, and extends Java.Lang.Object so it can
 * be attached to an Android view. ViewHolder_MyOverriding adds a ninth column.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Java.Lang;

namespace App.Droid.Modules.MyProduction
{
    public class ViewHolder_MyProduction : Java.Lang.Object
    {
        public TextView Column1 { get; set; }
        public TextView Column2 { get; set; }
        public TextView Column3 { get; set; }
        public TextView Column4 { get; set; }
        public TextView Column5 { get; set; }
        public TextView Column6 { get; set; }
        public TextView Column7 { get; set; }
        public TextView Column8 { get; set; }
    }

    public class ViewHolder_MyOverriding : ViewHolder_MyProduction
    {
        public TextView Column9 { get; set; }
    }
}
