// Stand-in for the phone SDK's Microsoft.Phone.Shell: the application service that tells the app of its life on the
// phone (raised by the phone's part, StandIn.Device), and the app bar with its buttons and menu items.
namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        public PhoneApplicationService() => Current = this;

        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());
        internal void Activate() => Activated?.Invoke(this, new ActivatedEventArgs());
        internal void Deactivate() => Deactivated?.Invoke(this, new DeactivatedEventArgs());
        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class ApplicationBar
    {
        public List<ApplicationBarMenuItem> Buttons { get; } = new();
        public List<ApplicationBarMenuItem> MenuItems { get; } = new();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;
        internal void Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}
