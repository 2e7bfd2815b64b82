// What the phone SDK's XAML compiler generates from MainPage.xaml, written by hand for the stand-in phone.
namespace PhotoRotator
{
    public partial class MainPage
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/PhotoRotator;component/MainPage.xaml", System.UriKind.Relative));
        }
    }
}
