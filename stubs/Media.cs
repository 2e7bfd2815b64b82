// Stand-in for the phone SDK's pictures (System.Windows.Media.Imaging) and picture library (Microsoft.Xna.Framework.Media):
// bitmaps hold premultiplied ARGB pixels, row-major, decoded and encoded through SkiaSharp; the library is the
// Pictures folder in the phone's folder.
using System.Runtime.InteropServices;
using SkiaSharp;
using StandIn;

namespace System.Windows.Media
{
    public abstract class ImageSource { }
}

namespace System.Windows.Media.Imaging
{
    public enum BitmapCreateOptions { None, DelayCreation }

    public class BitmapSource : ImageSource
    {
        internal int[] pixels = new int[0];
        public int PixelWidth { get; protected set; }
        public int PixelHeight { get; protected set; }

        /// <summary>Decodes a JPEG or PNG picture.</summary>
        public void SetSource(Stream streamSource)
        {
            using var codec = SKCodec.Create(streamSource);
            PixelWidth = codec.Info.Width;
            PixelHeight = codec.Info.Height;
            using var bitmap = SKBitmap.Decode(codec, Info(PixelWidth, PixelHeight));
            pixels = new int[PixelWidth * PixelHeight];
            Marshal.Copy(bitmap.GetPixels(), pixels, 0, pixels.Length);
        }

        internal void Encode(Stream stream, SKEncodedImageFormat format, int quality, int width, int height)
        {
            using var bitmap = new SKBitmap(Info(PixelWidth, PixelHeight));
            Marshal.Copy(pixels, 0, bitmap.GetPixels(), pixels.Length);
            using var sized = width == PixelWidth && height == PixelHeight ? null : bitmap.Resize(Info(width, height), SKSamplingOptions.Default);
            (sized ?? bitmap).Encode(stream, format, quality);
        }

        static SKImageInfo Info(int width, int height) => new(width, height, SKColorType.Bgra8888, SKAlphaType.Premul);
    }

    public class BitmapImage : BitmapSource
    {
        public BitmapCreateOptions CreateOptions { get; set; } = BitmapCreateOptions.DelayCreation;
    }

    public class WriteableBitmap : BitmapSource
    {
        public WriteableBitmap(int pixelWidth, int pixelHeight)
        {
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            pixels = new int[pixelWidth * pixelHeight];
        }

        public WriteableBitmap(BitmapSource source) : this(source.PixelWidth, source.PixelHeight) => source.pixels.CopyTo(pixels, 0);

        public int[] Pixels => pixels;

        public void SaveJpeg(Stream targetStream, int targetWidth, int targetHeight, int orientation, int quality)
            => Encode(targetStream, SKEncodedImageFormat.Jpeg, quality, targetWidth, targetHeight);
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Picture
    {
        readonly string path;
        internal Picture(string path) => this.path = path;
        public Stream GetImage() => File.OpenRead(path);
    }

    public class MediaLibrary
    {
        static string Pictures => Path.Combine(Device.Dir, "Pictures");

        /// <summary>The photos hub's token names the picture's file.</summary>
        public Picture GetPictureFromToken(string token) => new(Path.Combine(Pictures, token));

        public Picture SavePicture(string name, Stream source)
        {
            Directory.CreateDirectory(Pictures);
            var path = Path.Combine(Pictures, name + ".jpg");
            using (var file = File.Create(path)) source.CopyTo(file);
            return new Picture(path);
        }
    }
}
