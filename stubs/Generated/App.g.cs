// What the phone SDK's XAML compiler generates from App.xaml, written by hand for the stand-in phone.
namespace PhotoRotator
{
    public partial class App
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/PhotoRotator;component/App.xaml", System.UriKind.Relative));
        }
    }
}
