using System.Runtime.CompilerServices;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace App.Droid.Modules.Common
{
    /// <summary>
    ///     Reads a picture file in the background, scaled down to about the size asked for, and shows it in the ImageView,
    ///     unless the ImageView has been given another file meanwhile.
    /// </summary>
    public class BitmapWorkerTask : AsyncTask<string, Java.Lang.Void, Bitmap>
    {
        private static readonly ConditionalWeakTable<ImageView, BitmapWorkerTask> tasks = new ConditionalWeakTable<ImageView, BitmapWorkerTask>();

        private readonly ImageView imageView;
        private readonly int reqWidth;
        private readonly int reqHeight;
        private readonly ImageView.ScaleType scaleType;
        private string data;

        public BitmapWorkerTask(ImageView imageView, int reqWidth, int reqHeight, ImageView.ScaleType scaleType, Context context)
        {
            this.imageView = imageView;
            this.reqWidth = reqWidth;
            this.reqHeight = reqHeight;
            this.scaleType = scaleType;
            tasks.AddOrUpdate(imageView, this);
        }

        /// <summary>
        ///     Cancels the task still reading another file for the ImageView; false when it already reads this one.
        /// </summary>
        public static bool CancelPotentialWork(string data, ImageView imageView)
        {
            BitmapWorkerTask task;
            if (imageView != null && tasks.TryGetValue(imageView, out task))
            {
                if (task.data == data)
                {
                    return false;
                }
                task.Cancel(true);
            }
            return true;
        }

        protected override Bitmap RunInBackground(params string[] @params)
        {
            data = @params[0];
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(data, options);
            var inSampleSize = 1;
            while (reqWidth > 0 && reqHeight > 0 && options.OutWidth / (inSampleSize * 2) >= reqWidth && options.OutHeight / (inSampleSize * 2) >= reqHeight)
            {
                inSampleSize *= 2;
            }
            return BitmapFactory.DecodeFile(data, new BitmapFactory.Options { InSampleSize = inSampleSize });
        }

        protected override void OnPostExecute(Bitmap bitmap)
        {
            BitmapWorkerTask task;
            if (bitmap != null && tasks.TryGetValue(imageView, out task) && task == this)
            {
                imageView.SetScaleType(scaleType);
                imageView.SetImageBitmap(bitmap);
            }
        }
    }
}
