// What the phone SDK's XAML compiler generates from HelpPivot.xaml, written by hand for the stand-in phone.
namespace PhotoRotator
{
    public partial class HelpPivot
    {
        internal Microsoft.Phone.Controls.Pivot HelpPivotControl;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/PhotoRotator;component/HelpPivot.xaml", System.UriKind.Relative));
            this.HelpPivotControl = ((Microsoft.Phone.Controls.Pivot)(this.FindName("HelpPivotControl")));
        }
    }
}
