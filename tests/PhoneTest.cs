using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SkiaSharp;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoRotator.Tests
{
    /// <summary>Runs the app on the stand-in phone, in a phone folder of the test's own.</summary>
    public abstract class PhoneTest : IDisposable
    {
        protected readonly StringWriter Screen = new();
        protected readonly string Dir = Directory.CreateTempSubdirectory().FullName;

        protected PhoneTest()
        {
            Device.Dir = Dir;
            Device.Screen = Screen;
        }

        public void Dispose() => Directory.Delete(Dir, true);

        protected static void Start(string launchUri = null) => Device.Start(() => new App(), launchUri);

        protected static void Tap(string label) => Device.Input((Device.Items.FindIndex(i => i.Label == label) + 1).ToString());

        protected static object Page => ((App)Application.Current).RootFrame.Content;

        protected static int[] Shown() => new WriteableBitmap((BitmapSource)((Image)((FrameworkElement)Page).FindName("image1")).Source).Pixels;

        /// <summary>The colour of pixel i of the test's 3x2 pictures.</summary>
        protected static int Px(int i) => unchecked((int)0xFF000000) | i * 40;

        /// <summary>Writes a 3x2 PNG whose pixels, row by row, are Px(0) to Px(5).</summary>
        protected static string Picture(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using var bitmap = new SKBitmap(3, 2);
            for (int i = 0; i < 6; i++) bitmap.SetPixel(i % 3, i / 3, new SKColor((uint)Px(i)));
            using (var file = File.Create(path)) bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            return path;
        }
    }
}
