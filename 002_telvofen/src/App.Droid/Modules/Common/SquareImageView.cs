using Android.Content;
using Android.Util;
using Android.Widget;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     An ImageView as tall as it is wide (a photo's square in a grid).
    /// </summary>
    public class SquareImageView : ImageView
    {
        public SquareImageView(Context context) : base(context)
        {
        }

        public SquareImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }
    }
}
