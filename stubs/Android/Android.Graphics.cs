// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables namespaces: Color, a Bitmap that
// knows its size and its encoded bytes (PNG, JPEG or GIF files are read for their size; no pixels are decoded) or
// its pixels (when made from a matrix, as the QR code is), and drawables that are resource ids only.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        internal int ToArgb()
        {
            return argb;
        }

        public static Color Black { get { return new Color(unchecked((int)0xFF000000)); } }
        public static Color White { get { return new Color(unchecked((int)0xFFFFFFFF)); } }
        public static Color Gray { get { return new Color(unchecked((int)0xFF888888)); } }
        public static Color Red { get { return new Color(unchecked((int)0xFFFF0000)); } }
        public static Color Transparent { get { return new Color(0); } }

        public override string ToString()
        {
            return "#" + ((uint)argb).ToString("X8");
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal float Rotation { get; private set; }

        public void SetRotate(float degrees)
        {
            Rotation = degrees;
        }

        /// <summary>
        /// The scale is kept nowhere here, so bitmaps made with this matrix keep their size;
        /// Android's matrix composes it and createBitmap scales by it.
        /// </summary>
        public bool PostScale(float sx, float sy)
        {
            return true;
        }

        public void SetScale(float sx, float sy)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
    }

    /// <summary>Draws one bitmap onto another: the target takes the source's bytes (no pixels are composed).</summary>
    public class Canvas : Java.Lang.Object
    {
        readonly Bitmap target;

        public Canvas(Bitmap bitmap)
        {
            target = bitmap;
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
            target.Encoded = bitmap.Encoded;
            target.Pixels = bitmap.Pixels;
        }
    }

    public class Rect : Java.Lang.Object
    {
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        public enum Config
        {
            Argb8888,
        }

        readonly Config config;

        internal Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            this.config = config;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public int ByteCount { get { return Width * Height * 4; } }

        /// <summary>The file the bitmap was read from, as it was.</summary>
        internal byte[] Encoded { get; set; }

        /// <summary>ARGB pixels, row after row, when the bitmap was made from them.</summary>
        internal int[] Pixels { get; set; }

        public Config GetConfig()
        {
            return config;
        }

        /// <summary>
        /// Nothing is freed and the bitmap stays usable; Android bars drawing a recycled bitmap.
        /// </summary>
        public void Recycle()
        {
        }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height, config) { Pixels = new int[width * height] };
        }

        internal static Bitmap CreateBitmap(int[] colors, int width, int height, Config config)
        {
            return new Bitmap(width, height, config) { Pixels = (int[])colors.Clone() };
        }

        /// <summary>
        /// x and y are ignored and no region is cut out; pixels carry over only when the size is
        /// unchanged, whereas Android copies the given rectangle.
        /// </summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            return Copy(source, width, height);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var rotated = m != null && Math.Abs(m.Rotation % 180) == 90;
            return rotated ? Copy(source, height, width) : Copy(source, width, height);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            var scaled = Copy(src, dstWidth, dstHeight);
            if (src.Pixels != null)
            {
                scaled.Pixels = new int[dstWidth * dstHeight];
                for (int y = 0; y < dstHeight; y++)
                {
                    for (int x = 0; x < dstWidth; x++)
                    {
                        scaled.Pixels[y * dstWidth + x] = src.Pixels[(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
                    }
                }
            }
            return scaled;
        }

        static Bitmap Copy(Bitmap source, int width, int height)
        {
            return new Bitmap(width, height, source.config) { Encoded = source.Encoded, Pixels = source.Pixels != null && width == source.Width && height == source.Height ? source.Pixels : null };
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; } = 1;
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        internal static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            var bytes = new byte[length];
            Array.Copy(data, offset, bytes, 0, length);
            int width, height;
            // Only PNG, GIF and JPEG headers are read here; other formats Android decodes, such as
            // WebP or BMP, give null.
            if (!ReadSize(bytes, out width, out height))
            {
                return null;
            }
            // The size is divided by InSampleSize as given, so 3 turns 300 into 100; Android
            // rounds the sample size down to a power of two, giving 150.
            var sample = opts == null || opts.InSampleSize < 1 ? 1 : opts.InSampleSize;
            if (opts != null)
            {
                opts.OutWidth = width / sample;
                opts.OutHeight = height / sample;
                if (opts.InJustDecodeBounds)
                {
                    return null;
                }
            }
            return new Bitmap(width / sample, height / sample, Bitmap.Config.Argb8888) { Encoded = bytes };
        }

        internal static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            return DecodeByteArray(data, offset, length, null);
        }

        public static Task<Bitmap> DecodeByteArrayAsync(byte[] data, int offset, int length, Options opts)
        {
            return Task.Run(() => DecodeByteArray(data, offset, length, opts));
        }

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            if (!File.Exists(pathName))
            {
                return null;
            }
            var bytes = File.ReadAllBytes(pathName);
            return DecodeByteArray(bytes, 0, bytes.Length, opts);
        }

        public static Task<Bitmap> DecodeFileAsync(string pathName, Options opts)
        {
            return Task.Run(() => DecodeFile(pathName, opts));
        }

        /// <summary>A drawable has no art in the stand-in: nothing to decode.</summary>
        public static Task<Bitmap> DecodeResourceAsync(Android.Content.Res.Resources res, int id, Options opts)
        {
            return Task.FromResult<Bitmap>(null);
        }

        /// <summary>The size written in a PNG, GIF or JPEG header.</summary>
        static bool ReadSize(byte[] b, out int width, out int height)
        {
            width = height = 0;
            if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
            {
                width = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
                height = (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23];
                return true;
            }
            if (b.Length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
            {
                width = b[6] | (b[7] << 8);
                height = b[8] | (b[9] << 8);
                return true;
            }
            if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < b.Length)
                {
                    if (b[i] != 0xFF)
                    {
                        i++;
                        continue;
                    }
                    var marker = b[i + 1];
                    var length = (b[i + 2] << 8) | b[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = (b[i + 5] << 8) | b[i + 6];
                        width = (b[i + 7] << 8) | b[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>A drawable resource: its id only.</summary>
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(int resourceId)
        {
            ResourceId = resourceId;
        }

        protected Drawable()
        {
        }

        internal int ResourceId { get; private set; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
        }
    }
}
