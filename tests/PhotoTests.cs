using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using PhotoRotator.HelperClass;
using StandIn;
using Xunit;

namespace PhotoRotator.Tests
{
    public class PhotoTests : PhoneTest
    {
        static readonly int[] Original = Enumerable.Range(0, 6).Select(Px).ToArray();

        /// <summary>
        /// The launch URI carries only the file name of the PNG written into the phone's Pictures
        /// folder, not its full path.
        /// </summary>
        void StartShared() => Start("/MainPage.xaml?token=" + Path.GetFileName(Picture(Path.Combine(Dir, "Pictures", "beach.png"))));

        /// <summary>The transform page shows the picture; Back returns to MainPage without reopening it.</summary>
        static void ShowsTheOriginalUntilBack()
        {
            Assert.IsType<TransformedImage>(Page);
            Assert.Equal(Original, Shown());
            Device.Input("back");
            Assert.IsType<MainPage>(Page);
        }

        [Theory]
        [InlineData("相册")]
        [InlineData("拍照")]
        public void ChosenPhotoOpensOnTheTransformPage(string button)
        {
            var file = Picture(Path.Combine(Dir, "photo.png"));
            Start();
            Tap(button);
            Device.Input(file);
            ShowsTheOriginalUntilBack();
        }

        [Fact]
        public void CancelledChooserChangesNothing()
        {
            Start();
            // SelectedImage.OriginalImage is static and outlives a test, so it is cleared first;
            // the final null check then shows the cancelled chooser set nothing.
            SelectedImage.OriginalImage = null;
            Tap("相册");
            Device.Input("");
            Assert.IsType<MainPage>(Page);
            Assert.Null(SelectedImage.OriginalImage);
        }

        [Fact]
        public void SharedPhotoOpensOnceFromItsToken()
        {
            StartShared();
            ShowsTheOriginalUntilBack();
        }

        [Fact]
        public void TransformsAddUpAndResetOrANewVisitRestoresTheOriginal()
        {
            StartShared();
            Tap("向左旋转");
            Tap("向左旋转");
            Tap("向左旋转");
            Tap("向右旋转");
            Tap("镜像");
            // Three left turns and one right leave two net left turns, 180 degrees: rows 012/345
            // become 543/210, and the mirror then flips each row to 345/012.
            Assert.Equal(new[] { 3, 4, 5, 0, 1, 2 }.Select(Px), Shown());
            Tap("重置");
            Assert.Equal(Original, Shown());
            Tap("向左旋转");
            // Leaving for the help page and coming back shows the original again, so the earlier
            // left turn does not survive a new visit.
            Tap("帮助");
            Assert.IsType<HelpPivot>(Page);
            Device.Input("back");
            Assert.Equal(Original, Shown());
        }

        [Fact]
        public void SaveWritesTheCurrentImageAsAJpeg()
        {
            StartShared();
            Tap("向左旋转");
            Tap("保存");
            var saved = File.ReadAllBytes(Directory.GetFiles(Path.Combine(Dir, "Pictures"), "*.jpg").Single());
            var jpeg = new BitmapImage();
            jpeg.SetSource(new MemoryStream(saved));
            // 0xFF 0xD8 opens every JPEG file, and the single left turn makes the 3x2 picture 2
            // wide and 3 high.
            Assert.Equal((0xFF, 0xD8, 2, 3), (saved[0], saved[1], jpeg.PixelWidth, jpeg.PixelHeight));
            Assert.Contains("MessageBox: 成功保存到相册！", Screen.ToString());
        }

        [Fact]
        public void SaveFailureShowsTheError()
        {
            var file = Picture(Path.Combine(Dir, "photo.png"));
            // A plain file is put where the Pictures folder would be, so saving the chosen photo
            // there fails.
            File.WriteAllText(Path.Combine(Dir, "Pictures"), "");
            Start();
            Tap("相册");
            Device.Input(file);
            Tap("保存");
            Assert.Contains("MessageBox: 错误 - ", Screen.ToString());
        }
    }

    public class RotatorTests
    {
        static WriteableBitmap Bitmap()
        {
            var bitmap = new WriteableBitmap(3, 2);
            // Each pixel holds its own index, so a result lists which source pixel landed where.
            for (int i = 0; i < 6; i++) bitmap.Pixels[i] = i;
            return bitmap;
        }

        [Theory]
        [InlineData(0, 3, new[] { 0, 1, 2, 3, 4, 5 })]
        [InlineData(360, 3, new[] { 0, 1, 2, 3, 4, 5 })]
        [InlineData(-360, 3, new[] { 0, 1, 2, 3, 4, 5 })]
        [InlineData(90, 2, new[] { 2, 5, 1, 4, 0, 3 })]
        [InlineData(-270, 2, new[] { 2, 5, 1, 4, 0, 3 })]
        [InlineData(180, 3, new[] { 5, 4, 3, 2, 1, 0 })]
        [InlineData(-180, 3, new[] { 5, 4, 3, 2, 1, 0 })]
        [InlineData(270, 2, new[] { 3, 0, 4, 1, 5, 2 })]
        [InlineData(-90, 2, new[] { 3, 0, 4, 1, 5, 2 })]
        public void RotateMovesEachCornerAndSwapsTheSidesOnQuarterTurns(int angle, int width, int[] expected)
        {
            var rotated = Rotator.WBRotate(Bitmap(), angle);
            // Quarter turns swap the sides: at 90 the 3x2 input comes back 2 wide and 6/2 = 3
            // high, with the top-right pixel 2 first.
            Assert.Equal((width, 6 / width), (rotated.PixelWidth, rotated.PixelHeight));
            Assert.Equal(expected, rotated.Pixels);
        }

        [Fact]
        public void RotateByAnUnsupportedAngleGivesNull() => Assert.Null(Rotator.WBRotate(Bitmap(), 45));

        [Fact]
        public void MirrorFlipsEachRowAndLeavesItsInput()
        {
            var source = Bitmap();
            Assert.Equal(new[] { 2, 1, 0, 5, 4, 3 }, Rotator.WBMirror(source).Pixels);
            // The source keeps its pixels, so WBMirror writes into a new bitmap.
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, source.Pixels);
        }
    }
}
