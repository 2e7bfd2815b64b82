/*
 * The start page gets a photo from the library chooser, from the camera, or from a media-library
 * "token" query value, and decodes it into SelectedImage.OriginalImage. It then moves on to the
 * transform page. After the chooser or camera returns, that move waits for the page's next
 * Navigated event, while the token path moves on at once. A timer shows a one-time update notice,
 * and a flag kept in isolated storage settings stops it from showing again.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Media;
using PhotoRotator.HelperClass;

namespace PhotoRotator
{
    public partial class MainPage : PhoneApplicationPage
    {

        #region Members

        /// <summary>
        /// Persistent application settings; this page uses them only for the update-notice flag.
        /// </summary>
        IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;

        #endregion


        #region Rotator

        PhotoChooserTask photoChooserTask;
        CameraCaptureTask cameraCapture;

        public MainPage()
        {
            InitializeComponent();

            InitializeSettings();

            photoChooserTask = new PhotoChooserTask();
            photoChooserTask.Completed += new EventHandler<PhotoResult>(photoChooserTask_Completed);

            cameraCapture = new CameraCaptureTask();
            cameraCapture.Completed += new EventHandler<PhotoResult>(cameraCapture_Completed);

            // The timer fires every 1500 ms. On each tick UpdateNotify runs again, and once the
            // flag is true it does nothing but read it.
            DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1500);
            timer.Tick += new EventHandler(UpdateNotify);
            timer.Start();
        }

        /// <summary>
        /// Adds the key before UpdateNotify casts settings["NotifyUpdate1.2"] to bool, so that read
        /// always finds a value. It also deletes the older "NotifyUpdate" key.
        /// </summary>
        private void InitializeSettings()
        {
            if (!settings.Contains("NotifyUpdate1.2"))
            {
                settings.Add("NotifyUpdate1.2", false);
            }

            // Remove old object
            if (settings.Contains("NotifyUpdate"))
            {
                settings.Remove("NotifyUpdate");
            }
        }

        private void UpdateNotify(object sender, EventArgs e)
        {
            if ((bool)settings["NotifyUpdate1.2"] == false)
            {
                var message = @"有什么更新？" + System.Environment.NewLine + System.Environment.NewLine +
                    "- Metrofied! - Courtesy Tan Kai Ren" + System.Environment.NewLine + "- 直接拍摄照片" + System.Environment.NewLine + System.Environment.NewLine +
                    "不要忘记到MarketPlace评价这个应用程序！";
                MessageBox.Show(message, "应用程序已更新！", MessageBoxButton.OK);
                // MessageBox.Show blocks until it is dismissed, so the flag is set after the user
                // has seen the notice and later ticks skip it.
                settings["NotifyUpdate1.2"] = true;
            }
        }
        #endregion


        #region Action Handlers

        private void LibraryButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from launching the chooser is shown to the user in a message box.
                photoChooserTask.Show();
            }
            catch (Exception E)
            {
                MessageBox.Show("错误 - " + E.Message);
            }
        }

        private void CameraButton_Click(object sender, EventArgs e)
        {
            try
            {
                cameraCapture.Show();
            }
            catch (Exception E)
            {
                MessageBox.Show("错误 - " + E.Message);
            }
        }

        void photoChooserTask_Completed(object sender, PhotoResult e)
        {
            // A cancelled or failed pick (any TaskResult other than OK) leaves the current
            // selection unchanged.
            if (e.TaskResult == TaskResult.OK)
            {
                SetSelectedImage(e.ChosenPhoto);
            }
        }

        void cameraCapture_Completed(object sender, PhotoResult e)
        {
            if (e.TaskResult == TaskResult.OK)
            {
                SetSelectedImage(e.ChosenPhoto);
            }
        }

        /// <summary>
        /// Replaces OriginalImage with a newly decoded image. The move to the transform page is not
        /// made here but deferred to the next Navigated event of this page's NavigationService.
        /// </summary>
        private void SetSelectedImage(Stream image)
        {
            SelectedImage.OriginalImage = new System.Windows.Media.Imaging.BitmapImage();
            SelectedImage.OriginalImage.SetSource(image);

            NavigationService.Navigated += navigateCompleted;
        }

        void navigateCompleted(object sender, System.EventArgs e)
        {
            // The handler unsubscribes itself, so it moves on only once per selection. It ignores
            // its arguments, which lets OnNavigatedTo call it with nulls.
            NavigationService.Navigate(Constants.TransformPageUri);
            NavigationService.Navigated -= navigateCompleted;
        }

        private void HelpButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(Constants.HelpTabUri);
        }

        private void ContactButton_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(Constants.AboutTabUri);
        }

        private void RateButton_Click(object sender, EventArgs e)
        {
            CommonMethods.ShowMarketplaceReviewTask();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The token is handled only on a New navigation, so coming back with Back does not
            // reload the picture and move on again.
            if (e.NavigationMode == System.Windows.Navigation.NavigationMode.New)
            {
                var context = NavigationContext.QueryString;
                if (context.ContainsKey("token"))
                {
                    MediaLibrary library = new MediaLibrary();
                    Picture pic = library.GetPictureFromToken(context["token"]);

                    var selectedImage = new System.Windows.Media.Imaging.BitmapImage();
                    // None makes the bitmap be created straight away instead of being delayed.
                    selectedImage.CreateOptions = BitmapCreateOptions.None;
                    selectedImage.SetSource(pic.GetImage());

                    SelectedImage.OriginalImage = selectedImage;
                    // Moves on at once; the -= inside navigateCompleted does nothing here, because
                    // no handler was added.
                    navigateCompleted(null, null);
                }
            }
        }
        #endregion
    }
}
