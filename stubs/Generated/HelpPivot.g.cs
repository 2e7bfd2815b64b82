// What the phone SDK's XAML compiler generates from HelpPivot.xaml, written by hand for the stand-in phone.
namespace PhotoRotator
{
    public partial class HelpPivot
    {
        internal Microsoft.Phone.Controls.Pivot HelpPivotControl;
        internal System.Windows.Controls.HyperlinkButton hyperlinkButton1;
        internal System.Windows.Controls.HyperlinkButton hyperlinkButton2;
        internal System.Windows.Controls.HyperlinkButton hyperlinkButton3;
        internal System.Windows.Controls.Button button1;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/PhotoRotator;component/HelpPivot.xaml", System.UriKind.Relative));
            this.HelpPivotControl = ((Microsoft.Phone.Controls.Pivot)(this.FindName("HelpPivotControl")));
            this.hyperlinkButton1 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("hyperlinkButton1")));
            this.hyperlinkButton2 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("hyperlinkButton2")));
            this.hyperlinkButton3 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("hyperlinkButton3")));
            this.button1 = ((System.Windows.Controls.Button)(this.FindName("button1")));
        }
    }
}
