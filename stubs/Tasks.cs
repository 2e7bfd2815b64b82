// Stand-in for the phone SDK's Microsoft.Phone.Tasks: the choosers ask the phone's user for a picture file
// (StandIn.Device.Choose); the launchers print what the phone would open.
using System.Xml.Linq;
using StandIn;

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; internal set; }
    }

    public class PhotoResult : TaskEventArgs
    {
        public Stream ChosenPhoto { get; internal set; }
        public string OriginalFileName { get; internal set; }
    }

    public abstract class ChooserBase<TTaskEventArgs> where TTaskEventArgs : TaskEventArgs
    {
        public event EventHandler<TTaskEventArgs> Completed;
        internal void Complete(TTaskEventArgs e) => Completed?.Invoke(this, e);
    }

    public class PhotoChooserTask : ChooserBase<PhotoResult>
    {
        public void Show() => Device.Choose("Photo chooser", this);
    }

    public class CameraCaptureTask : ChooserBase<PhotoResult>
    {
        public void Show() => Device.Choose("Camera (a picture file stands for the shot)", this);
    }

    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public void Show()
        {
            Device.Foreground();
            Device.Screen.WriteLine("Web browser: " + Uri);
        }
    }

    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }

        public void Show()
        {
            Device.Foreground();
            Device.Screen.WriteLine($"Email: to {To}; subject {Subject}; body {Body}");
        }
    }

    public class MarketplaceReviewTask
    {
        public void Show()
        {
            Device.Foreground();
            var app = XDocument.Parse(System.Windows.Application.Read("Properties/WMAppManifest.xml")).Descendants("App").First();
            Device.Screen.WriteLine($"Marketplace review: {app.Attribute("Title").Value} {app.Attribute("ProductID").Value}");
        }
    }
}
