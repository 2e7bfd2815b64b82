/*
 * Static state shared across pages: MainPage stores the decoded photo in OriginalImage, and the
 * transform page keeps its current edited result in TransformedImage.
 */
using System.Windows.Media.Imaging;

namespace PhotoRotator.HelperClass
{
    public class SelectedImage
    {
        #region Image varibales

        public static BitmapImage OriginalImage
        {
            get;
            set;
        }

        public static BitmapSource TransformedImage
        {
            get;
            set;
        }

        #endregion
    }
}
