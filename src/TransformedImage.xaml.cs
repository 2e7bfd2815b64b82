/*
 * The edit page displays the chosen photo and applies edits one after another. The image on screen
 * is always SelectedImage.TransformedImage. Each rotate or mirror button copies it into a new
 * WriteableBitmap, runs a Rotator method on the copy, and stores and shows the result through
 * SetTransformedImage, so successive edits build on each other. Loading the page and pressing
 * Reset both restore OriginalImage. Save encodes the current image as a JPEG into the media
 * library.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework.Media;
using PhotoRotator.HelperClass;
using Microsoft.Phone.Tasks;

namespace PhotoRotator
{
    public partial class TransformedImage : PhoneApplicationPage
    {

        #region Rotator

        public TransformedImage()
        {
            InitializeComponent();
        }

        #endregion


        #region Action handlers

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Whenever this runs, any earlier edits are dropped and the display starts again from
            // the original image.
            this.SetTransformedImage(SelectedImage.OriginalImage);
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            this.SetTransformedImage(SelectedImage.OriginalImage);
        }

        private void RotateLeftButton_Click(object sender, EventArgs e)
        {
            WriteableBitmap sourceImage = new WriteableBitmap(SelectedImage.TransformedImage);

            // WBRotate treats positive angles as counterclockwise, so 90 turns the image left.
            this.SetTransformedImage(Rotator.WBRotate(sourceImage, 90));
        }

        private void RotateRightButton_Click(object sender, EventArgs e)
        {
            WriteableBitmap sourceImage = new WriteableBitmap(SelectedImage.TransformedImage);

            // -90 falls into the 270 case, a clockwise turn to the right.
            this.SetTransformedImage(Rotator.WBRotate(sourceImage, -90));
        }

        private void MirrorRotate_Click(object sender, EventArgs e)
        {
            WriteableBitmap sourceImage = new WriteableBitmap(SelectedImage.TransformedImage);

            this.SetTransformedImage(Rotator.WBMirror(sourceImage));
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            WriteableBitmap transformedCopy = new WriteableBitmap(SelectedImage.TransformedImage);
            MemoryStream stream = new MemoryStream();
            // Encodes at the bitmap's full size, with orientation 0 and quality 100.
            transformedCopy.SaveJpeg(stream, transformedCopy.PixelWidth, transformedCopy.PixelHeight, 0, 100);

            if (stream != null)
            {
                // Writing leaves the stream position at the end, so it is moved back to the start
                // for SavePicture to read the whole JPEG.
                stream.Seek(0, SeekOrigin.Begin);
                try
                {
                    MediaLibrary library = new MediaLibrary();
                    // A new GUID gives every saved copy its own name.
                    library.SavePicture(Guid.NewGuid().ToString(), stream);
                    MessageBox.Show("成功保存到相册！");
                }
                catch (Exception E)
                {
                    MessageBox.Show("错误 - " + E.Message);
                }
            }
            else
            {
                MessageBox.Show("意外错误！");
            }
        }


        private void HelpButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(Constants.HelpTabUri);
        }

        private void ContactButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(Constants.AboutTabUri);
        }

        private void RateButton_Click(object sender, EventArgs e)
        {
            CommonMethods.ShowMarketplaceReviewTask();
        }
        #endregion


        #region Supportive methods

        /// <summary>
        /// The only place that sets TransformedImage, so the stored image and the displayed image
        /// always match.
        /// </summary>
        private void SetTransformedImage(System.Windows.Media.Imaging.BitmapSource img)
        {
            SelectedImage.TransformedImage = img;
            image1.Source = SelectedImage.TransformedImage;
        }

        #endregion
    }
}
