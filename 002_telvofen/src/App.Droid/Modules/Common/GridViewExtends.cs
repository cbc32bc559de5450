using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     A GridView as tall as all its rows (it does not scroll by itself).
    /// </summary>
    public class GridViewExtends : GridView
    {
        public GridViewExtends(Context context) : base(context)
        {
        }

        public GridViewExtends(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int expandSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
        }
    }
}
