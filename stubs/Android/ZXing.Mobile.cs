// Stand-in for ZXing.Net.Mobile (ZXing.Mobile): BarcodeWriter hands the encoding to ZXing.Net and makes an
// Android bitmap of the matrix; and the Resource class the app's Resource.designer.cs assigns to
// (ZXing.Mobile.Resource; ServiceStack.Pcl.Android.Resource is in stubs/ServiceStack).
using Android.Graphics;

namespace ZXing.Mobile
{
    public class BarcodeWriter : ZXing.BarcodeWriterGeneric
    {
        public Bitmap Write(string contents)
        {
            var matrix = Encode(contents);
            var pixels = new int[matrix.Width * matrix.Height];
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    pixels[y * matrix.Width + x] = matrix[x, y] ? Color.Black.ToArgb() : Color.White.ToArgb();
                }
            }
            return Bitmap.CreateBitmap(pixels, matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
        }
    }

    public static class Resource
    {
        public static class Id
        {
            public static int contentFrame;
        }

        public static class Layout
        {
            public static int zxingscanneractivitylayout;
            public static int zxingscannerfragmentlayout;
        }
    }
}
