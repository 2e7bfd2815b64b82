// Stand-in for the phone SDK's navigation (System.Windows.Navigation) and its pages and frame (Microsoft.Phone.Controls):
// a navigation runs on the phone's dispatcher, creates the page that the view names, and keeps a back stack.
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using StandIn;

namespace System.Windows.Navigation
{
    /// <summary>
    /// This stub knows only New and Back; the real NavigationMode also has Forward and Refresh.
    /// </summary>
    public enum NavigationMode { New, Back }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationMode NavigationMode { get; internal set; }
    }

    public class NavigationFailedEventArgs : EventArgs { }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);
    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    public class NavigationService
    {
        readonly Stack<PhoneApplicationPage> back = new();
        internal PhoneApplicationFrame Frame;
        public event NavigatedEventHandler Navigated;
        public event NavigationFailedEventHandler NavigationFailed;

        public bool Navigate(Uri source)
        {
            Device.Post(() =>
            {
                var parts = source.OriginalString.Split('?', 2);
                var view = Application.Read(parts[0]);
                if (view == null)
                {
                    NavigationFailed?.Invoke(Frame, new NavigationFailedEventArgs());
                    return;
                }
                var page = (PhoneApplicationPage)Activator.CreateInstance(Application.ClassOf(view));
                foreach (var pair in parts.Skip(1).SelectMany(q => q.Split('&')).Select(p => p.Split('=', 2)))
                    page.NavigationContext.QueryString[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair.ElementAtOrDefault(1) ?? "");
                if (Frame.Content is PhoneApplicationPage left) back.Push(left);
                Show(page, NavigationMode.New);
            });
            return true;
        }

        /// <summary>Back returns to the previous page; on the first page it closes the app.</summary>
        internal void GoBack()
        {
            if (back.Count == 0) Device.Close();
            else Show(back.Pop(), NavigationMode.Back);
        }

        internal void Show(PhoneApplicationPage page, NavigationMode mode)
        {
            Frame.Content = page;
            var e = new NavigationEventArgs { NavigationMode = mode };
            Navigated?.Invoke(Frame, e);
            page.OnNavigatedTo(e);
            page.OnLoaded();
        }
    }
}

namespace Microsoft.Phone.Controls
{
    using System.Windows;
    using System.Windows.Navigation;
    using Microsoft.Phone.Shell;

    /// <summary>When created it navigates to the launch URI, or else to the manifest's DefaultTask page.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        internal readonly NavigationService Service = new();

        public PhoneApplicationFrame()
        {
            Service.Frame = Device.Frame = this;
            var task = XDocument.Parse(Application.Read("Properties/WMAppManifest.xml")).Descendants().First(e => e.Name.LocalName == "DefaultTask");
            Service.Navigate(new Uri(Device.LaunchUri ?? "/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
        }

        public event NavigatedEventHandler Navigated { add => Service.Navigated += value; remove => Service.Navigated -= value; }
        public event NavigationFailedEventHandler NavigationFailed { add => Service.NavigationFailed += value; remove => Service.NavigationFailed -= value; }
    }

    public class PhoneApplicationPage : ContentControl
    {
        public ApplicationBar ApplicationBar { get; set; }
        public NavigationContext NavigationContext { get; } = new();
        public NavigationService NavigationService => Device.Frame.Service;
        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class Pivot : FrameworkElement
    {
        public string Title { get; set; }
        public int SelectedIndex { get; set; }
        public List<PivotItem> Items { get; } = new();
    }

    public class PivotItem : ContentControl
    {
        public string Header { get; set; }
    }
}
