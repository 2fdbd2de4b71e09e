// Stand-in for Mono.Android's Android.Graphics (Rect, Paint, Bitmap, BitmapFactory); bitmaps are decoded, scaled
// and encoded by SkiaSharp.
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// Imitates Android's Rect, Paint, Bitmap and BitmapFactory, with SkiaSharp holding, scaling,
    /// encoding and decoding the pixels; a Bitmap wraps an SKBitmap that Recycle disposes.
    /// </summary>
    public class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        /// <summary>True when this rectangle is not empty and r lies inside it (android.graphics.Rect.contains).</summary>
        public bool Contains(Rect r)
        {
            return Left < Right && Top < Bottom
                && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Paint()
        {
        }

        public Paint(Paint paint)
        {
            Set(paint);
        }

        /// <summary>Text size in pixels (Android's default is 12).</summary>
        public float TextSize { get; set; } = 12f;

        public void Set(Paint src)
        {
            // Copies only the text size, whereas Android's Paint.set copies every attribute of the
            // source paint.
            TextSize = src.TextSize;
        }
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        SKBitmap _pixels;
        readonly int _width;
        readonly int _height;

        internal Bitmap(SKBitmap pixels)
        {
            _pixels = pixels;
            _width = pixels.Width;
            _height = pixels.Height;
        }

        public int Width => _width;

        public int Height => _height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            SKBitmap scaled = src._pixels.Resize(new SKImageInfo(dstWidth, dstHeight, src._pixels.ColorType, src._pixels.AlphaType),
                filter ? SKFilterQuality.Low : SKFilterQuality.None);
            return new Bitmap(scaled);
        }

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // Quality reaches the encoder unchecked, whereas Android throws
            // IllegalArgumentException for a quality outside 0 to 100.
            using (SKImage image = SKImage.FromBitmap(_pixels))
            using (SKData data = image.Encode(format.Format, quality))
            {
                if (data == null)
                {
                    return false;
                }
                data.SaveTo(stream);
                return true;
            }
        }

        /// <summary>Frees the pixels.</summary>
        public void Recycle()
        {
            _pixels?.Dispose();
            _pixels = null;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            internal readonly SKEncodedImageFormat Format;

            CompressFormat(SKEncodedImageFormat format)
            {
                Format = format;
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat(SKEncodedImageFormat.Jpeg);
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Decodes an encoded image; null when the bytes are not an image.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            using (SKData encoded = SKData.CreateCopy(new System.ReadOnlySpan<byte>(data, offset, length)))
            using (SKCodec codec = SKCodec.Create(encoded))
            {
                SKBitmap pixels = codec == null ? null : SKBitmap.Decode(codec);
                return pixels == null ? null : new Bitmap(pixels);
            }
        }

        public class Options : Java.Lang.Object
        {
            /// <summary>Deprecated and ignored since Android 5, as on a device.</summary>
            public bool InPurgeable { get; set; }
        }
    }
}
