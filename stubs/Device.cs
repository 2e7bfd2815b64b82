// Stand-in for the phone itself, the device (no SDK type): its one UI thread (a dispatcher queue and its timers), its folder
// (PHONE_DIR), its screen (the console) and the user's taps. Device.Main is the start's loop.
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using SkiaSharp;

namespace StandIn
{
    public static class Device
    {
        public static string Dir = Environment.GetEnvironmentVariable("PHONE_DIR") ?? "phone";
        public static TextWriter Screen = Console.Out;
        public static bool Running { get; private set; }
        /// <summary>What the screen shows to tap, numbered from 1, as last printed.</summary>
        public static readonly List<(string Label, Action Tap)> Items = new();
        internal static string LaunchUri;
        internal static PhoneApplicationFrame Frame;
        internal static readonly List<DispatcherTimer> Timers = new();
        static readonly Queue<Action> queue = new();
        static Action<string> chooser;

        public static int Main(string[] args, Func<Application> createApp)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() => { for (string l; (l = Console.ReadLine()) != null;) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
            Screen.WriteLine($"Phone folder: {Path.GetFullPath(Dir)}. Type a number to tap, `back` for Back; end of input closes the app.");
            Start(createApp, args.FirstOrDefault());
            while (Running)
            {
                if (lines.TryTake(out var line, 10)) Input(line);
                else if (lines.IsCompleted) Close();
                else Run();
            }
            return 0;
        }

        /// <summary>Launches the app: creates it (its frame starts the first navigation), then Launching.</summary>
        public static void Start(Func<Application> createApp, string launchUri = null)
        {
            queue.Clear(); Timers.Clear(); chooser = null; Running = true; LaunchUri = launchUri;
            Directory.CreateDirectory(Dir);
            IsolatedStorageSettings.Load();
            Post(() => { createApp(); PhoneApplicationService.Current?.Launch(); });
            Run();
            Show();
        }

        /// <summary>One line of the user's: it answers an open chooser, or taps item N, or presses Back.</summary>
        public static void Input(string line)
        {
            var answer = chooser;
            var path = line.Trim();
            chooser = answer != null && path != "" && !File.Exists(path) ? answer : null;
            if (chooser != null) Screen.WriteLine("No such file: " + path);
            else if (answer != null) Post(() => answer(path));
            else if (line.Trim() == "back") Post(Frame.Service.GoBack);
            else if (int.TryParse(line, out int n) && n >= 1 && n <= Items.Count) Post(Items[n - 1].Tap);
            else Screen.WriteLine("? a number from the screen, or back");
            Run();
            Show();
        }

        public static void Post(Action work) => queue.Enqueue(work);

        /// <summary>Runs queued work and due timer ticks in turn, as the UI thread does, until none is left.</summary>
        public static void Run()
        {
            while (Running)
            {
                var timer = chooser == null ? Timers.FirstOrDefault(t => t.Due <= DateTime.Now) : null;
                Action next = queue.Count > 0 ? queue.Dequeue() : timer != null ? timer.Fire : null;
                if (next == null) return;
                try { next(); }
                catch (Exception e) when (!Application.Current.Raise(e))
                {
                    Screen.WriteLine("The app ended: " + e);
                    Running = false;
                }
            }
        }

        /// <summary>Lets time pass on the phone, its timers ticking.</summary>
        public static void Wait(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            for (Run(); Running && DateTime.Now < end; Run()) Thread.Sleep(10);
        }

        internal static void Close()
        {
            PhoneApplicationService.Current?.Close();
            IsolatedStorageSettings.ApplicationSettings.Save();
            Running = false;
            Screen.WriteLine("The app closed.");
        }

        /// <summary>A task opens only while the app is in the foreground, that is while no chooser is open.</summary>
        internal static void Foreground()
        {
            if (chooser != null) throw new InvalidOperationException("Navigation is not allowed when the task is not in the foreground.");
        }

        /// <summary>Opens a photo chooser: the app is deactivated until the next line names a picture file or cancels.</summary>
        internal static void Choose(string title, ChooserBase<PhotoResult> task)
        {
            Foreground();
            Screen.WriteLine(title + ": type a picture file's path (an empty line cancels)");
            PhoneApplicationService.Current?.Deactivate();
            chooser = path =>
            {
                PhoneApplicationService.Current?.Activate();
                task.Complete(path == "" ? new PhotoResult { TaskResult = TaskResult.Cancel }
                    : new PhotoResult { TaskResult = TaskResult.OK, ChosenPhoto = File.OpenRead(path), OriginalFileName = Path.GetFullPath(path) });
                Frame.Service.Show((PhoneApplicationPage)Frame.Content, System.Windows.Navigation.NavigationMode.Back);
            };
        }

        /// <summary>Prints the current page: its texts, the selected pivot item, and each thing to tap, numbered.</summary>
        static void Show()
        {
            Items.Clear();
            if (!Running || Frame?.Content is not PhoneApplicationPage page) return;
            Screen.WriteLine("=== " + page.GetType().Name);
            Walk(page.Content);
            if (page.ApplicationBar == null) return;
            Screen.WriteLine("--- app bar");
            page.ApplicationBar.Buttons.ForEach(b => Item(b.Text, b.Tap));
            Screen.WriteLine("--- menu");
            page.ApplicationBar.MenuItems.ForEach(m => Item(m.Text, m.Tap));
        }

        static void Walk(object element)
        {
            switch (element)
            {
                case TextBlock t: Screen.WriteLine(t.Text); break;
                case ButtonBase b: Item((string)b.Content, b.Tap); break;
                case StackPanel p: p.Children.ForEach(Walk); break;
                case Pivot p:
                    Screen.WriteLine("*" + p.Items[p.SelectedIndex].Header);
                    Walk(p.Items[p.SelectedIndex]);
                    foreach (var i in Enumerable.Range(0, p.Items.Count).Where(i => i != p.SelectedIndex)) Item(p.Items[i].Header, () => p.SelectedIndex = i);
                    break;
                case ContentControl c: Walk(c.Content); break;
                case Image { Source: BitmapSource picture }:
                    using (var file = File.Create(Path.Combine(Dir, "screen.png"))) picture.Encode(file, SKEncodedImageFormat.Png, 100, picture.PixelWidth, picture.PixelHeight);
                    Screen.WriteLine($"[picture {picture.PixelWidth}x{picture.PixelHeight}, in screen.png]");
                    break;
            }
        }

        static void Item(string label, Action tap)
        {
            Items.Add((label, tap));
            Screen.WriteLine($"[{Items.Count}] {label}");
        }
    }
}
