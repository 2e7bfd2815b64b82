// Stand-in for the phone SDK's System.Windows (Silverlight): the application with its XAML loading, the elements and
// controls that the views use, MessageBox (printed on the phone's screen) and the UI thread's DispatcherTimer.
using System.Collections;
using System.Globalization;
using System.Xml.Linq;
using StandIn;

namespace System.Windows
{
    public class Application
    {
        static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public List<object> ApplicationLifetimeObjects { get; } = new();
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application() => Current = this;

        /// <summary>Raises UnhandledException; true when a handler marked it handled.</summary>
        internal bool Raise(Exception e)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = e };
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        /// <summary>A file of the app's (a view or the manifest), or null where there is none.</summary>
        internal static string Read(string path)
        {
            using var stream = Current.GetType().Assembly.GetManifestResourceStream(path.TrimStart('/'));
            return stream == null ? null : new StreamReader(stream).ReadToEnd();
        }

        internal static Type ClassOf(string view) => Current.GetType().Assembly.GetType(XDocument.Parse(view).Root.Attribute(X + "Class").Value);

        /// <summary>Fills the component from its view: elements, plain properties, content, names and event handlers.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var path = resourceLocator.OriginalString.Split(";component/")[1];
            Fill(component, XDocument.Parse(Read(path)).Root, component);
        }

        static void Fill(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var a in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (a.Name == X + "Name") ((FrameworkElement)component).Names[a.Value] = target;
                if (a.Name.Namespace != XNamespace.None) continue;
                var e = type.GetEvent(a.Name.LocalName);
                if (e != null) e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, a.Value));
                else
                {
                    var p = type.GetProperty(a.Name.LocalName);
                    var t = p.PropertyType;
                    p.SetValue(target, t == typeof(Uri) ? new Uri(a.Value, UriKind.RelativeOrAbsolute)
                        : t.IsEnum ? Enum.Parse(t, a.Value) : Convert.ChangeType(a.Value, t, CultureInfo.InvariantCulture));
                }
            }
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName.Split('.');
                // The real XAML parser takes the content property from each class's
                // ContentProperty attribute; this stub takes the first of Children, Items, Buttons
                // and Content that the type has.
                var property = name.Length > 1 ? type.GetProperty(name[1])
                    : new[] { "Children", "Items", "Buttons", "Content" }.Select(type.GetProperty).First(p => p != null);
                var values = name.Length > 1 ? child.Elements() : new[] { child };
                foreach (var value in values.Select(v => Create(v, component)))
                {
                    if (property.GetValue(target) is IList list) list.Add(value);
                    else property.SetValue(target, value);
                }
            }
        }

        static object Create(XElement element, object component)
        {
            var ns = element.Name.NamespaceName.StartsWith("clr-namespace:")
                ? new[] { element.Name.NamespaceName.Substring(14).Split(';')[0] } : new[] { "System.Windows.Controls", "System.Windows" };
            var type = ns.Select(n => typeof(Application).Assembly.GetType(n + "." + element.Name.LocalName)).First(t => t != null);
            var created = Activator.CreateInstance(type);
            Fill(created, element, component);
            return created;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();
        public event RoutedEventHandler Loaded;
        public object FindName(string name) => Names.GetValueOrDefault(name);
        internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    /// <summary>
    /// This stub has only OK; the real MessageBoxButton also has OKCancel, and the real
    /// MessageBoxResult also has Cancel, Yes, No and None.
    /// </summary>
    public enum MessageBoxButton { OK }
    public enum MessageBoxResult { OK }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText) => Show(messageBoxText, "", MessageBoxButton.OK);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Device.Screen.WriteLine($"MessageBox: {(caption == "" ? "" : caption + ": ")}{messageBoxText} [OK]");
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class StackPanel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new();
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public Media.ImageSource Source { get; set; }
    }

    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;
        internal void Tap() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class Button : ButtonBase { }
    public class HyperlinkButton : ButtonBase { }
}

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal DateTime Due;
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            Due = DateTime.Now + Interval;
            if (!Device.Timers.Contains(this)) Device.Timers.Add(this);
        }

        internal void Fire()
        {
            Due = DateTime.Now + Interval;
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
