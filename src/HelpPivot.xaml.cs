/*
 * A help and about page built on a pivot: the "tab" query value picks which pivot item opens, and
 * the click handlers hand off to phone tasks that open the browser, the e-mail composer or the
 * Marketplace review page. The hyperlink handlers show any exception from a task in a message box,
 * so a failed launch leaves the page open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace PhotoRotator
{
    public partial class HelpPivot : PhoneApplicationPage
    {
        #region Behaviour

        public HelpPivot()
        {
            InitializeComponent();
        }

        #endregion


        #region Action handlers

        private void hyperlinkButton1_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebBrowserTask webBrowserTask = new WebBrowserTask();
                webBrowserTask.Uri = new Uri("http://www.maker.example", UriKind.Absolute);
                webBrowserTask.Show();
            }
            catch (Exception E)
            {
                MessageBox.Show("错误 - " + E.Message);
            }
        }


        private void hyperlinkButton2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WebBrowserTask webBrowserTask = new WebBrowserTask();
                webBrowserTask.Uri = new Uri("http://www.small-icons.com/stock-icons/32x32-free-design-icons.htm", UriKind.Absolute);
                webBrowserTask.Show();
            }
            catch (Exception E)
            {
                MessageBox.Show("错误 - " + E.Message);
            }
        }


        private void hyperlinkButton3_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Recipient, subject and body are filled in ahead of time, and the user can still
                // edit them before sending.
                EmailComposeTask emailComposeTask = new EmailComposeTask();
                emailComposeTask.To = "contactme@maker.example";
                emailComposeTask.Body = "嘿，我有一些关于图片旋转的反馈想要分享 - ";
                emailComposeTask.Subject = "[反馈] 图片旋转";
                emailComposeTask.Show();
            }
            catch (Exception E)
            {
                MessageBox.Show("错误 - " + E.Message);
            }
        }


        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The page expects a "tab" query value, which the help and about URIs in Constants
            // both supply.
            string tabValue = NavigationContext.QueryString["tab"];

            // HelpTab is First Tab - Index = 0
            if (tabValue == "help")
            {
                HelpPivotControl.SelectedIndex = 0;
            }
            else
            {
                HelpPivotControl.SelectedIndex = 1;
            }
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the hyperlink handlers, this launch has no try/catch around it.
            MarketplaceReviewTask marketplaceReviewTask = new MarketplaceReviewTask();
            marketplaceReviewTask.Show();
        }

        #endregion
    }
}
