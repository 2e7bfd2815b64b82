// What the phone SDK's XAML compiler generates from TransformedImage.xaml, written by hand for the stand-in phone.
namespace PhotoRotator
{
    public partial class TransformedImage
    {
        internal System.Windows.Controls.Image image1;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/PhotoRotator;component/TransformedImage.xaml", System.UriKind.Relative));
            this.image1 = ((System.Windows.Controls.Image)(this.FindName("image1")));
        }
    }
}
