/*
 * Decodes, scales, crops and rotates Android bitmaps from files, byte arrays or downloaded URLs,
 * and adds small Android helpers for toasts, content URIs, screen and device details, backgrounds,
 * dp conversion, notifications and progress dialogs. The file-based loaders first read only the
 * image bounds, pass them to CalculateInSampleSize to choose a power-of-two subsample, decode,
 * then scale; the synchronous loader also applies the EXIF orientation through RotateBitmap.
 * Intermediate bitmaps are recycled once a different scaled or rotated instance has replaced them.
 * Two static fields hold shared state: the app status set through SetAppStatus, and a lazily
 * cached phone-or-tablet flag read from a string resource.
 */
using RENSAVIA.ChatProject.Core;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.IO;
using Java.Lang;
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Environment = Android.OS.Environment;
using Exception = Java.Lang.Exception;
using File = Java.IO.File;
using Math = System.Math;
using Orientation = Android.Media.Orientation;
using Uri = Android.Net.Uri;

namespace App.Droid.Helpers
{
    public static class HelperCommons
    {
        /// <summary>
        /// Null until SetAppStatus is first called; AppOpened reports that null state as
        /// AppStatus.IsClose.
        /// </summary>
        static AppStatus? _AppOpened { get; set; }

        public static AppStatus AppOpened
        {
            get
            {
                if (_AppOpened == null)
                {
                    return AppStatus.IsClose;
                }

                return _AppOpened.Value;
            }
        }

        /// <summary>
        /// Overwrites the process-wide status that AppOpened reports; nothing resets it, so the
        /// value holds until the next call.
        /// </summary>
        public static void SetAppStatus(AppStatus statusApp)
        {
            _AppOpened = statusApp;
        }
        /// <summary>
        /// Message show short
        /// </summary>
        /// <param name="message"></param>
        public static void ShowMessageShort(string message)
        {
            // Uses the application context, so the toast does not depend on any activity being
            // alive; any exception is swallowed and the message is simply not shown.
            try
            {
                ShowMessageShort(Application.Context, message);
            }
            catch { }
        }

        /// <summary>
        /// Show message short context
        /// </summary>
        /// <param name="context"></param>
        /// <param name="message"></param>
        public static void ShowMessageShort(Context context, string message)
        {
            // Any exception from building or showing the toast is caught and ignored, so a failure
            // here is silent to callers.
            try
            {
                Toast.MakeText(context, message, ToastLength.Short).Show();
            }
            catch { }
        }

        /// <summary>
        /// Message show long
        /// </summary>
        /// <param name="message"></param>
        public static void ShowMessageLong(string message)
        {
            try
            {
                // Same as the short variant, except that the toast uses ToastLength.Long.
                ShowMessageLong(Application.Context, message);
            }
            catch { }
        }

        /// <summary>
        /// Show message Long context
        /// </summary>
        /// <param name="context"></param>
        /// <param name="message"></param>
        public static void ShowMessageLong(Context context, string message)
        {
            try
            {
                Toast.MakeText(context, message, ToastLength.Long).Show();
            }
            catch { }
        }

        /// <summary>
        /// Scale Down Large Images With Xamarin Android
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Bitmap LoadAndResizeBitmap(this string fileName, int width, int height)
        {
            // With InJustDecodeBounds set, the first decode allocates no pixels and returns null;
            // it only fills OutWidth and OutHeight, which CalculateInSampleSize needs before the
            // real decode.
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            var result = BitmapFactory.DecodeFile(fileName, options);
            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, width, height);
            // Must be cleared before the second DecodeFile, otherwise that call would again return
            // only bounds and resizedBitmap would stay null.
            options.InJustDecodeBounds = false;
            Bitmap resizedBitmap = null;
            try
            {
                resizedBitmap = BitmapFactory.DecodeFile(fileName, options);
            }
            catch (OutOfMemoryException e)
            {
                // Out-of-memory and other decode failures are only logged; resizedBitmap stays
                // null and the method returns null.
                XamarinLog.Logger.LogException(e);
            }
            catch (Exception e)
            {
                XamarinLog.Logger.LogException(e);
            }

            if (resizedBitmap != null)
            {
                // Fits the decoded image inside width by height while keeping its aspect ratio.
                // Example: decoded 2000x1500, requested 1000x1000 gives min(0.5, 0.667) = 0.5, so
                // the target becomes 1000x750.
                double scaleRatio = Math.Min((double)width / resizedBitmap.Width, (double)height / resizedBitmap.Height);

                // When the ratio is 1 or more, width and height keep their requested values, so a
                // small image is scaled up to exactly the requested size. Example: a 400x300
                // decode with a 1000x1000 request becomes 1000x1000.
                if (scaleRatio < 1)
                {
                    width = (int)(scaleRatio * resizedBitmap.Width);
                    height = (int)(scaleRatio * resizedBitmap.Height);
                }

                var scaledBitmap = Bitmap.CreateScaledBitmap(resizedBitmap, width, height, true);
                // RotateBitmap reads the EXIF orientation from the same file and recycles
                // scaledBitmap when it returns a new rotated instance.
                var rotatedBitmap = RotateBitmap(fileName, scaledBitmap);
                // CreateScaledBitmap can return its source unchanged; the source is recycled only
                // when it is a different object, so the bitmap being returned is never freed.
                if (scaledBitmap != resizedBitmap)
                {
                    DisposeBitmap(resizedBitmap);
                }
                return rotatedBitmap;
            }
            return null;
        }

        /// <summary>
        /// Scale Down Large Images With Async
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static async Task<Bitmap> LoadAndResizeBitmapAsync(string fileName, int width, int height)
        {
            var options = new BitmapFactory.Options();
            // This decode is used for the Out sizes it leaves in options, which feed
            // CalculateInSampleSize below; its returned bitmap is not kept.
            await BitmapFactory.DecodeFileAsync(fileName, options);
            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, width, height);
            options.InJustDecodeBounds = false;
            Bitmap resizedBitmap = null;
            try
            {
                resizedBitmap = await BitmapFactory.DecodeFileAsync(fileName, options);
            }
            catch (OutOfMemoryException e)
            {
                XamarinLog.Logger.LogException(e);
            }
            catch (Exception e)
            {
                XamarinLog.Logger.LogException(e);
            }

            if (resizedBitmap != null)
            {
                // Unlike the synchronous loader, this stretches to exactly width by height without
                // keeping the aspect ratio and without applying EXIF rotation.
                var scaledBitmap = Bitmap.CreateScaledBitmap(resizedBitmap, width, height, true);
                if (scaledBitmap != resizedBitmap)
                {
                    DisposeBitmap(resizedBitmap);
                }
                return scaledBitmap;
            }
            return null;
        }

        /// <summary>
        /// Destroy Bit map - release memory
        /// </summary>
        /// <param name="bitmap"></param>
        static void DisposeBitmap(Bitmap bitmap)
        {
            // Recycle releases the native pixel memory, so the bitmap must not be drawn
            // afterwards; setting the parameter to null affects only this local copy, and failures
            // are logged, not thrown.
            try
            {
                bitmap.Recycle();
                bitmap = null;
            }
            catch (System.Exception e)
            {
                XamarinLog.Logger.LogException(e);
            }
        }

        /// <summary>
        /// Resize/Scale Bitmap down to new smaller size object
        /// </summary>
        /// <param name="arr">bytes arry of image</param>
        /// <param name="width">Widgth of small size image</param>
        /// <param name="height">Height of small size image</param>
        /// <returns>Return bitmap</returns>
        public static async Task<Bitmap> ResizeBitmapAsync(this byte[] arr, int width, int height)
        {
            // A null or empty array returns null without any decode attempt.
            if (arr != null && arr.Length != 0)
            {
                // InSampleSize 1 with bounds-only decoding switched back off means the whole image
                // is decoded at full resolution before scaling.
                var options = new BitmapFactory.Options { InJustDecodeBounds = true };

                options.InSampleSize = 1;
                options.InJustDecodeBounds = false;
                Bitmap resizedBitmap = null;
                try
                {
                    // A decode failure is logged and leaves resizedBitmap null, which produces a
                    // null result.
                    resizedBitmap = await BitmapFactory.DecodeByteArrayAsync(arr, 0, arr.Length, options);
                }
                catch (System.Exception e)
                {
                    XamarinLog.Logger.LogException(e);
                }

                if (resizedBitmap != null)
                {
                    // Scales to exactly width by height with no aspect ratio kept. Example: a
                    // 640x480 image with a 100x100 request becomes 100x100 and is squeezed
                    // horizontally. The full-size decode is not recycled here.
                    var scaledBitmap = Bitmap.CreateScaledBitmap(resizedBitmap, width, height, true);
                    return scaledBitmap;
                }
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Decode image bytes and crop them to a centered square
        /// </summary>
        /// <param name="arr">bytes order of file image need to be cut</param>
        /// <param name="sizeImage">size you want image is</param>
        /// <returns></returns>
        public static async Task<Bitmap> CropCircleBitmapAsync(this byte[] arr, int sizeImage)
        {
            // Null or empty input returns null without decoding.
            if (arr != null && arr.Length != 0)
            {
                var options = new BitmapFactory.Options { InJustDecodeBounds = true };

                options.InSampleSize = 1;
                options.InJustDecodeBounds = false;
                Bitmap resizedBitmap = null;
                try
                {
                    // Decodes at full resolution, then CropCircleBitmap cuts a centred square and
                    // scales it to sizeImage when that value is non-zero.
                    resizedBitmap = await BitmapFactory.DecodeByteArrayAsync(arr, 0, arr.Length, options);
                    if (resizedBitmap != null)
                    {
                        resizedBitmap = resizedBitmap.CropCircleBitmap(sizeImage);
                        return resizedBitmap;
                    }
                }
                catch (System.Exception e)
                {
                    XamarinLog.Logger.LogException(e);
                    // If decoding succeeded but cropping threw, the uncropped decoded bitmap is
                    // returned; if decoding itself threw, this is null.
                    return resizedBitmap;
                }
                // Reached only when the decoder returned null without throwing.
                return null;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Crop bitmap to a centered square and scale it
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="sizeImage">size you want image is</param>
        /// <returns></returns>
        public static Bitmap CropCircleBitmap(this Bitmap bitmap, int sizeImage)
        {
            // A null bitmap returns null. The result is square, not circular: the longer side is
            // trimmed equally on both ends.
            if (bitmap != null)
            {
                // Example: an 800x600 bitmap has width >= height, so x = 400 - 300 = 100, y = 0,
                // and a 600x600 square is cut. A 600x800 bitmap gives x = 0, y = 100, and also a
                // 600x600 square.
                bitmap = bitmap.Width >= bitmap.Height
                    ? Bitmap.CreateBitmap(bitmap, bitmap.Width / 2 - bitmap.Height / 2, 0, bitmap.Height, bitmap.Height)
                    : Bitmap.CreateBitmap(bitmap, 0, bitmap.Height / 2 - bitmap.Width / 2, bitmap.Width, bitmap.Width);

                // A sizeImage of 0 means no scaling, so the square keeps the length of the shorter
                // source side.
                if (sizeImage != 0)
                {
                    return Bitmap.CreateScaledBitmap(bitmap, sizeImage, sizeImage, true);
                }

                return bitmap;
            }
            return null;
        }

        ///<summary>
        /// Resizes and crops the source to fit neatly in the new
        /// dimensions without changing the aspect ratio of the image.
        /// This tends to give the best looking results.
        ///</summary>
        public static Bitmap ScaleCenterCrop(Bitmap source, int newWidth, int newHeight)
        {
            // A null or zero-byte source returns null, which also avoids dividing by a zero width
            // or height below.
            if (source == null || source.ByteCount == 0)
            {
                return null;
            }
            var sourceWidth = source.Width;
            var sourceHeight = source.Height;

            // Compute the scaling factors to fit the new height and width, respectively.
            // To cover the final image, the final scaling will be the bigger
            // of these two.
            float xScale = (float)newWidth / sourceWidth;
            float yScale = (float)newHeight / sourceHeight;
            // Example: a 400x200 source and a 100x100 target give xScale 0.25 and yScale 0.5, so
            // scale = 0.5 and the scaled image is 200x100.
            float scale = Math.Max(xScale, yScale);

            // Now get the size of the source bitmap when scaled
            float scaledWidth = scale * sourceWidth;
            float scaledHeight = scale * sourceHeight;

            // Let's find out the upper left coordinates if the scaled bitmap
            // should be centered in the new size give by the parameters
            float left = (newWidth - scaledWidth) / 2;
            // Negative offsets push the overflow outside the canvas. Continuing the example, left
            // = (100 - 200) / 2 = -50 and top = 0, so 50 pixels are cut from each side.
            float top = (newHeight - scaledHeight) / 2;

            // The target rectangle for the new, scaled version of the source bitmap will now
            // be
            RectF targetRect = new RectF(left, top, left + scaledWidth, top + scaledHeight);

            // Finally, we create a new bitmap of the specified size and draw our new,
            // scaled bitmap onto it.
            Bitmap dest = Bitmap.CreateBitmap(newWidth, newHeight, source.GetConfig());
            // Drawing with a null source rectangle takes the whole source and stretches it into
            // targetRect; the canvas clips whatever falls outside dest.
            Canvas canvas = new Canvas(dest);
            canvas.DrawBitmap(source, null, targetRect, null);

            return dest;
        }

        public static async Task<Bitmap> GetImageBitmapAvatarAsync(string url, int sizeImage)
        {
            Bitmap imageBitmap = null;

            try
            {
                // WebClient is disposed once the download completes; any network, decode or crop
                // exception is logged and turns into a null result.
                using (var webClient = new WebClient())
                {
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        // Empty downloads skip decoding and return null; otherwise the bytes are
                        // cropped to a centred square of side sizeImage.
                        imageBitmap = await imageBytes.CropCircleBitmapAsync(sizeImage);
                    }
                }

                return imageBitmap;
            }
            catch (System.Exception e)
            {
                XamarinLog.Logger.LogException(e);
                return null;
            }
        }

        public static async Task<Bitmap> GetImageBitmapFromUrlAsync(string url, int width = 100, int height = 100)
        {
            Bitmap imageBitmap = null;

            try
            {
                // Downloads the whole response into memory, then decodes and stretches it to width
                // by height, which default to 100x100; any exception is logged and null is
                // returned.
                using (var webClient = new WebClient())
                {
                    var imageBytes = await webClient.DownloadDataTaskAsync(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = await imageBytes.ResizeBitmapAsync(width, height);
                    }
                }

                return imageBitmap;
            }
            catch (System.Exception e)
            {
                XamarinLog.Logger.LogException(e);
                return null;
            }
        }

        public static byte[] FileToBytes(this File file)
        {
            // A missing file returns null. A file that exists is read in 1024-byte chunks into an
            // in-memory buffer.
            if (file.Exists())
            {
                var fis = new FileInputStream(file);
                var bos = new ByteArrayOutputStream();
                var buf = new byte[1024];
                try
                {
                    // Read returns -1 at end of stream; any smaller count is copied exactly, so
                    // the last partial chunk does not carry stale bytes.
                    for (int readNum; (readNum = fis.Read(buf)) != -1;)
                    {
                        bos.Write(buf, 0, readNum);
                    }
                }
                catch (Java.IO.IOException)
                {
                }
                finally
                {
                    // The input stream is closed on both the normal and the exception path; the
                    // in-memory output stream needs no closing before ToByteArray.
                    fis.Close();
                }
                return bos.ToByteArray();
            }
            return null;
        }

        /// <summary>
        /// Asynchronous twin of FileToBytes with the same rules: null for a missing file, a
        /// 1024-byte chunk loop, and a partial result when an IOException stops reading.
        /// </summary>
        public static async Task<byte[]> FileToBytesAsync(this File file)
        {
            if (file.Exists())
            {
                var fis = new FileInputStream(file);
                var bos = new ByteArrayOutputStream();
                var buf = new byte[1024];
                try
                {
                    for (int readNum; (readNum = await fis.ReadAsync(buf)) != -1;)
                    {
                        await bos.WriteAsync(buf, 0, readNum);
                    }
                }
                catch (Java.IO.IOException)
                {
                }
                finally
                {
                    fis.Close();
                }
                return bos.ToByteArray();
            }
            return null;
        }
        /// <summary>
        /// Reads only the image dimensions into the returned options, for
        /// LoadScaledDownBitmapForDisplayAsync, which needs OutWidth and OutHeight already filled.
        /// </summary>
        public static async Task<BitmapFactory.Options> GetBitmapOptionsOfImage(string filePath)
        {
            BitmapFactory.Options options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };

            // The result will be null because InJustDecodeBounds == true.
            Bitmap result = null;

            // A null or empty path falls back to reading the bounds of the logo drawable through
            // Resources.System instead of a file.
            if (string.IsNullOrEmpty(filePath))
            {
                try
                {
                    // Decode exceptions are swallowed in both branches, so callers always get the
                    // options object back whatever the Out values ended up as.
                    result = await BitmapFactory.DecodeResourceAsync(Resources.System, Resource.Drawable.logo, options);
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                try
                {
                    result = await BitmapFactory.DecodeFileAsync(filePath, options);
                }
                catch (System.Exception)
                {
                }
            }

            // Disposes only the managed wrapper when a bitmap was returned anyway; it does not
            // recycle pixels.
            if (result != null)
            {
                result.Dispose();
            }

            return options;
        }
        /// <summary>
        /// Expects options that already hold OutWidth and OutHeight, normally from
        /// GetBitmapOptionsOfImage, and mutates them: InSampleSize is set and bounds-only decoding
        /// is switched off. The res parameter is not read.
        /// </summary>
        public static async Task<Bitmap> LoadScaledDownBitmapForDisplayAsync(Resources res, string filePath, BitmapFactory.Options options,
            int reqWidth, int reqHeight)
        {
            // Calculate inSampleSize
            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);

            // Decode bitmap with inSampleSize set
            options.InJustDecodeBounds = false;

            // The options are changed before this check, so even a null return leaves the caller's
            // options altered.
            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            Bitmap bimap;
            try
            {
                bimap = await BitmapFactory.DecodeFileAsync(filePath, options);
            }
            catch (System.Exception)
            {
                // Decode exceptions return null instead of propagating.
                return null;
            }

            if (bimap != null)
            {
                // Stretches the subsampled decode to exactly reqWidth by reqHeight; the
                // intermediate bitmap is recycled only when CreateScaledBitmap produced a new
                // instance.
                var result = Bitmap.CreateScaledBitmap(bimap, reqWidth, reqHeight, true);
                if (result != bimap)
                {
                    bimap.Recycle();
                }
                return result;
            }

            return null;
        }

        /// <summary>
        /// Returns the power of two that halves the image as many times as possible while both
        /// halves stay above the request, so the decoded size never drops below reqWidth by
        /// reqHeight.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            double inSampleSize = 1D;

            // If the image already fits within the request on both sides, the loop is skipped and
            // 1 is returned, meaning no subsampling.
            if (height > reqHeight || width > reqWidth)
            {
                var halfHeight = (int)(height / 2);
                var halfWidth = (int)(width / 2);

                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while ((halfHeight / inSampleSize) > reqHeight
                       && (halfWidth / inSampleSize) > reqWidth)
                {
                    // Example: a 4000x3000 image with a 1000x750 request gives halves of 2000 and
                    // 1500. At 1, 1500 > 750 and 2000 > 1000, so the value doubles to 2. At 2, 750
                    // > 750 is false, so 2 is returned and decoding yields 2000x1500.
                    inSampleSize *= 2;
                }
            }
            return (int)inSampleSize;
        }

        public static Bitmap RotateBitmap(string path, Bitmap bitmap)
        {
            // Reads the EXIF header of the file at path, which must be the same image that bitmap
            // was decoded from; a missing tag counts as Normal.
            ExifInterface exif = new ExifInterface(path);
            var orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, (int)Orientation.Normal);
            // Normal orientation returns the same instance untouched and builds no matrix.
            if (orientation == (int)Orientation.Normal)
            {
                return bitmap;
            }
            Matrix matrix = new Matrix();
            switch (orientation)
            {
                // Each case maps an EXIF orientation to the transform that shows the image
                // upright. Mirrored cases combine a rotation with PostScale(-1, 1), which applies
                // the horizontal flip after the rotation.
                case (int)Orientation.FlipHorizontal:
                    matrix.SetScale(-1, 1);
                    break;
                case (int)Orientation.Rotate180:
                    matrix.SetRotate(180);
                    break;
                case (int)Orientation.FlipVertical:
                    matrix.SetRotate(180);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Orientation.Transpose:
                    matrix.SetRotate(90);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Orientation.Rotate90:
                    matrix.SetRotate(90);
                    break;
                case (int)Orientation.Transverse:
                    matrix.SetRotate(-90);
                    matrix.PostScale(-1, 1);
                    break;
                case (int)Orientation.Rotate270:
                    matrix.SetRotate(-90);
                    break;
                default:
                    // Unknown orientation values return the bitmap unchanged.
                    return bitmap;
            }
            try
            {
                // Passing the full width and height with the matrix produces a new bitmap whose
                // size swaps for 90 and 270 degree turns; the source is recycled only after the
                // copy succeeds.
                var bmRotated = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                bitmap.Recycle();
                return bmRotated;
            }
            catch (OutOfMemoryException e)
            {
                XamarinLog.Logger.LogException(e);
                // On out-of-memory the original bitmap is returned unrotated and not recycled, so
                // callers still receive a usable image.
                return bitmap;
            }
        }

        /// <summary>
        /// Uses BinaryFormatter, so obj and everything it references must be marked serializable,
        /// or Serialize throws.
        /// </summary>
        public static byte[] ToByteArray(this object obj)
        {
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var ms = new MemoryStream())
            {
                bf.Serialize(ms, obj);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Resolves a content or file URI to a filesystem path when one can be found, and returns
        /// null otherwise. Document URIs are handled only on API 19 and above.
        /// </summary>
        public static string GetPathToImage(Context context, Uri uri)
        {
            if ((int)Build.VERSION.SdkInt >= 19 && Android.Provider.DocumentsContract.IsDocumentUri(context, uri))
            {
                if (IsExternalStorageDocument(uri))
                {
                    // Document ids here have the form type:relative path. Example:
                    // primary:DCIM/a.jpg becomes the external storage directory joined with
                    // /DCIM/a.jpg. Non-primary volumes fall through to the final null.
                    string[] docId = Android.Provider.DocumentsContract.GetDocumentId(uri).Split(':');
                    string type = docId[0];
                    if (string.Equals("primary", type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + docId[1];
                    }
                }

                else if (IsDownloadsDocument(uri))
                {
                    string id = Android.Provider.DocumentsContract.GetDocumentId(uri);
                    // A raw: prefixed id already holds a path, so everything after the
                    // four-character prefix is returned as is.
                    if (id.StartsWith("raw:"))
                    {
                        return id.Substring(4);
                    }
                    long downloadId;
                    // A non-numeric id cannot be appended to the downloads content URI, so null is
                    // returned.
                    if (!long.TryParse(id, out downloadId))
                    {
                        return null;
                    }
                    Uri contentUri = Android.Content.ContentUris.WithAppendedId(
                            Android.Net.Uri.Parse("content://downloads/public_downloads"), downloadId);
                    return GetDataColumn(context, contentUri, null, null);
                }

                else if (IsMediaDocument(uri))
                {
                    string[] docId = Android.Provider.DocumentsContract.GetDocumentId(uri).Split(':');
                    string type = docId[0];
                    Uri contentUri = null;

                    // Chooses the MediaStore table from the type prefix of the document id; any
                    // other type leaves contentUri null for the query below.
                    if ("image" == type)
                    {
                        contentUri = Android.Provider.MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video" == type)
                    {
                        contentUri = Android.Provider.MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio" == type)
                    {
                        contentUri = Android.Provider.MediaStore.Audio.Media.ExternalContentUri;
                    }

                    string selection = "_id=?";
                    string[] selectionArgs = new string[]
                {
                    docId[1]
                };
                    // Matches the row whose _id equals the part after the colon, then reads its
                    // _data column.
                    return GetDataColumn(context, contentUri, selection, selectionArgs);
                }
            }

            // MediaStore (and general)
            else if ("content".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
            {
                // Non-document content URIs are queried directly for their _data column.
                return GetDataColumn(context, uri, null, null);
            }

            // File
            else if ("file".Equals(uri.Scheme, StringComparison.CurrentCultureIgnoreCase))
            {
                // File URIs already carry the path.
                return uri.Path;
            }
            return null;
        }

        /// <summary>
        /// Queries one column, _data, and returns its value from the first row, or null when the
        /// cursor is null or empty.
        /// </summary>
        public static string GetDataColumn(Context context, Uri uri, string selection, string[] selectionArgs)
        {
            const string column = "_data";
            ICursor cursor = null;
            string[] projection = new string[]
            {
                 column
            };

            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
                if (cursor != null && cursor.MoveToFirst())
                {
                    // GetColumnIndexOrThrow throws when the provider does not expose the column;
                    // that exception propagates, and the finally block still closes the cursor.
                    int columnIndex = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(columnIndex);
                }
            }
            finally
            {
                // Runs on every exit, including the early return of the found value, so the cursor
                // is always released.
                if (cursor != null)
                {
                    cursor.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// These three checks compare the URI authority exactly against the platform document
        /// provider names, case-sensitively.
        /// </summary>
        public static bool IsExternalStorageDocument(Uri uri)
        {
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }

        public static bool IsDownloadsDocument(Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }

        public static bool IsMediaDocument(Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }

        public static void GetScreen(out int width, out int height, Activity context)
        {
            // GetSize fills the display size in pixels as reported by the default display of the
            // activity's window manager.
            var display = context.WindowManager.DefaultDisplay;
            var size = new Point();
            display.GetSize(size);
            width = size.X;
            height = size.Y;
        }

        /// <summary>
        /// Shared by GetScreenHeight and GetScreenWidth; isGetWidth true returns the width, false
        /// the height.
        /// </summary>
        static int GetScreen(Activity context, bool isGetWidth)
        {
            int width = 0, height = 0;
            GetScreen(out width, out height, context);
            if (isGetWidth)
            {
                return width;
            }
            return height;
        }

        public static int GetScreenHeight(Activity context)
        {
            return GetScreen(context, false);
        }

        public static int GetScreenWidth(Activity context)
        {
            return GetScreen(context, true);
        }

        /// <summary>
        /// Reads the Secure.AndroidId setting through the application context's content resolver.
        /// </summary>
        public static string GetDeviceID(Context context)
        {
            return Android.Provider.Settings.Secure.GetString(Android.App.Application.Context.ContentResolver
               , Android.Provider.Settings.Secure.AndroidId);
        }

        /// <summary>
        /// Avoids repeating the manufacturer when the model already starts with it. Example:
        /// manufacturer abc with model abc X1 gives abc X1, while model X1 gives abc X1 after
        /// capitalizing. The StartsWith check is case-sensitive.
        /// </summary>
        public static string GetDeviceName()
        {
            string manufacturer = Build.Manufacturer;
            string model = Build.Model;
            if (model.StartsWith(manufacturer))
            {
                return capitalize(model);
            }
            return capitalize(manufacturer) + " " + model;
        }

        static string capitalize(string s)
        {
            // Null or empty input becomes an empty string; otherwise only the first character is
            // upper-cased and the rest is left unchanged.
            if (s == null || s.Length == 0)
            {
                return "";
            }
            char first = s[0];
            if (Character.IsUpperCase(first))
            {
                return s;
            }
            else
            {
                return Character.ToUpperCase(first) + s.Substring(1);
            }
        }

        /// <summary>
        /// Requires a focused view in the activity, because both branches read CurrentFocus; with
        /// no focus, CurrentFocus is null.
        /// </summary>
        public static void SoftKeyboardHidenOrShow(Activity activity, bool isHiden)
        {
            var imm = (InputMethodManager)activity.GetSystemService(Context.InputMethodService);
            if (isHiden)
            {
                imm.HideSoftInputFromWindow(activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
            else
            {
                imm.ShowSoftInput(activity.CurrentFocus, ShowFlags.None);
            }
        }

        public static bool CheckVersionJellyBean()
        {
            // True only on exactly API 16, not on later versions.
            return Build.VERSION.SdkInt == BuildVersionCodes.JellyBean;
        }

        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int drawableResourceId)
        {
            // API 23 and above go through ContextCompat; older versions use the obsolete
            // Resources.GetDrawable overload that takes no theme.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                return ContextCompat.GetDrawable(context, drawableResourceId);
            }
            else
            {
#pragma warning disable CS0618 // Type or member is obsolete
                return context.Resources.GetDrawable(drawableResourceId);
#pragma warning restore CS0618 // Type or member is obsolete
            }
        }

        public static void SetBackground(Context context, View view, int drawableResourceId)
        {
            // Resolves the resource with the version-aware GetDrawable, then applies it with the
            // version-aware setter.
            SetBackgroundDrawable(view, GetDrawable(context, drawableResourceId));
        }

        public static void SetBackgroundDrawable(View view, Android.Graphics.Drawables.Drawable drawable)
        {
            // Below API 16 the Background property setter is not available, so the obsolete
            // SetBackgroundDrawable is used instead.
            if ((int)Build.VERSION.SdkInt < 16)
            {
#pragma warning disable CS0618 // Type or member is obsolete
                view.SetBackgroundDrawable(drawable);
#pragma warning restore CS0618 // Type or member is obsolete
            }
            else
            {
                view.Background = drawable;
            }
        }

        public static Android.Graphics.Color GetColor(Context context, int colorReosurceId)
        {
#pragma warning disable CS0618 // Type or member is obsolete
            // Always uses the obsolete overload that takes no theme, whatever the API level.
            return context.Resources.GetColor(colorReosurceId);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        public static void SetBackgroundColor(View view, Context context, int colorReosurceId)
        {
            // API 23 and above resolve the color value through ContextCompat; older versions pass
            // the color resource id to SetBackgroundResource, which accepts color resources too.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                view.SetBackgroundColor(new Android.Graphics.Color(ContextCompat.GetColor(context, colorReosurceId)));
            }
            else
            {
                view.SetBackgroundResource(colorReosurceId);
            }
        }

        public static float ConvertDpToPixel(float dpValue, Context context)
        {
            // Multiplies by the display density. Example: 10 dp at density 2.0 gives 20 px;
            // ConvertPixelsToDp divides by the same factor.
            return dpValue * context.Resources.DisplayMetrics.Density;
        }

        public static float ConvertPixelsToDp(float pixelValue, Context context)
        {
            return pixelValue / context.Resources.DisplayMetrics.Density;
        }

        static bool? _IsPhone { get; set; }

        public static bool IsPhone
        {
            get
            {
                // Computed once on first access from the application context and cached for the
                // life of the process.
                if (_IsPhone == null)
                {
                    _IsPhone = CheckIsPhone(Application.Context);
                }

                return _IsPhone.Value;
            }
        }

        public static bool IsTablet
        {
            get
            {
                // Any screen type other than phone, including a fallback, counts as a tablet.
                return !IsPhone;
            }
        }

        static ScreenType CheckScreenType(Context context)
        {
            try
            {
                // The screen_type string resource must match a ScreenType member name exactly,
                // because Enum.Parse is case-sensitive here; a missing or unknown value falls back
                // to phone.
                return (ScreenType)System.Enum.Parse(typeof(ScreenType), $"{context.GetString(Resource.String.screen_type)}");
            }
            catch
            {
                return ScreenType.phone;
            }
        }

        static bool CheckIsTablet(Context context)
        {
            return CheckScreenType(context) == ScreenType.tablet7 || CheckScreenType(context) == ScreenType.tablet10;
        }

        static bool CheckIsPhone(Context context)
        {
            return CheckScreenType(context) == ScreenType.phone;
        }

        public static void ShowNotification(string title, string message, Context context, Intent intent, Type parentStack)
        {
            // Uses the default notification sound, the small notification icon and a badge value
            // of 7.
            ShowNotification(title, message, 7, RingtoneManager.GetDefaultUri(RingtoneType.Notification)
                , Resource.Drawable.ic_small_notification, context, intent, parentStack);
        }

        public static void ShowNotification(string title, string message, int badge, Android.Net.Uri sound, int smallIconResourceId
            , Context context, Intent intent, Type parentStack)
        {
            // A null sound is replaced with the default notification ringtone.
            if (sound == null)
            {
                sound = RingtoneManager.GetDefaultUri(RingtoneType.Notification);
            }

            TaskStackBuilder stackBuilder = TaskStackBuilder.Create(context);
            stackBuilder.AddParentStack(Java.Lang.Class.FromType(parentStack));
            stackBuilder.AddNextIntent(intent);
            // Request code 0 with OneShot means the pending intent can be used only once; later
            // notifications reuse the same request code.
            var pendingIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.OneShot);

            var notificationBuilder = new Notification.Builder(context)
                .SetSmallIcon(smallIconResourceId)
                .SetContentTitle(string.IsNullOrEmpty(title) ? $"{AppsID.Android.ToString().ToUpper()} Mobile Office" : title)
                .SetContentText(message)
                .SetSound(sound).SetAutoCancel(true).SetContentIntent(pendingIntent);

            var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;
            // Notification id 0 is fixed, so each new notification replaces the one still shown.
            // Nothing is posted if the service lookup returns null.
            notificationManager?.Notify(0, notificationBuilder.Build());
        }

        public static ProgressDialog DialogWaiting(Context context)
        {
            // Builds a non-cancelable spinner dialog with the transparent dialog style but does
            // not show it; ShowLoading shows it.
            var dialog = new ProgressDialog(context, Resource.Style.DialogTransparent);
            dialog.SetCancelable(false);
            dialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            return dialog;
        }

        public static ProgressDialog ShowLoading(ProgressDialog loading)
        {
            // Reapplies the non-cancelable spinner settings before showing, so a dialog from any
            // source behaves the same.
            loading.SetCancelable(false);
            loading.SetProgressStyle(ProgressDialogStyle.Spinner);
            loading.Show();
            return loading;
        }

        public static ProgressDialog ShowLoading(ProgressDialog loading, Context context)
        {
            // Delegates to the single-argument overload and returns the same dialog instance.
            ShowLoading(loading);
            return loading;
        }
    }
}
