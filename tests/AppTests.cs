using System.Text.RegularExpressions;
using System.Windows;
using Microsoft.Phone.Controls;
using StandIn;
using Xunit;

namespace PhotoRotator.Tests
{
    public class AppTests : PhoneTest
    {
        [Fact]
        public void StartsOnMainPageAndBackClosesTheApp()
        {
            Start();
            Assert.IsType<MainPage>(Page);
            Assert.Same(((App)Application.Current).RootFrame, Application.Current.RootVisual);
            // Back on the first page has an empty back stack, so it closes the app.
            Device.Input("back");
            Assert.False(Device.Running);
        }

        [Fact]
        public void UpdateNoticeShowsOnceAcrossRestartsAndTheOldKeyGoes()
        {
            // The settings start under the key NotifyUpdate. Over two runs the update notice must
            // appear just once, and only the key NotifyUpdate1.2 may remain.
            File.WriteAllText(Path.Combine(Dir, "settings.json"), "{\"NotifyUpdate\":true}");
            Start();
            Device.Wait(3200);
            Device.Input("back");
            Start();
            Device.Wait(1600);
            Device.Input("back");
            // The screen keeps the output of both runs, so this counts the notice across the
            // restart.
            Assert.Single(Regex.Matches(Screen.ToString(), "应用程序已更新！"));
            Assert.Equal("{\"NotifyUpdate1.2\":true}", File.ReadAllText(Path.Combine(Dir, "settings.json")));
        }

        [Theory]
        [InlineData("帮助", 0)]
        [InlineData("关于", 1)]
        public void MenuOpensHelpPivotOnItsItem(string item, int index)
        {
            Start();
            Tap(item);
            // Each menu item opens the same HelpPivot page with its own pivot item selected.
            Assert.Equal(index, ((Pivot)((HelpPivot)Page).FindName("HelpPivotControl")).SelectedIndex);
        }

        [Fact]
        public void AboutLinksReachTheirLaunchers()
        {
            Start();
            Tap("关于");
            Tap("作者网站");
            Tap("图标来源");
            Tap("发送反馈");
            Tap("评价这个应用");
            var screen = Screen.ToString();
            Assert.Contains("Web browser: http://www.maker.example/", screen);
            Assert.Contains("Web browser: http://www.small-icons.com/stock-icons/32x32-free-design-icons.htm", screen);
            Assert.Contains("Email: to contactme@maker.example; subject [反馈] 图片旋转; body 嘿，我有一些关于图片旋转的反馈想要分享 - ", screen);
            Assert.Contains("Marketplace review: 图片旋转", screen);
        }

        [Fact]
        public void RateFromTheMenuOpensTheReviewPage()
        {
            Start();
            Tap("评价");
            Assert.Contains("Marketplace review: 图片旋转", Screen.ToString());
        }

        [Fact]
        public void TaskThatCannotOpenShowsTheError()
        {
            Start();
            // A double tap: the second comes while the chooser of the first is open.
            var library = Device.Items.Find(i => i.Label == "相册").Tap;
            Device.Post(library);
            Device.Post(library);
            Device.Run();
            Assert.Contains("MessageBox: 错误 - Navigation is not allowed when the task is not in the foreground.", Screen.ToString());
        }

        [Fact]
        public void ExceptionFromAHandlerReachesUnhandledExceptionAndEndsTheApp()
        {
            Exception raised = null;
            Device.Start(() =>
            {
                var app = new App();
                app.UnhandledException += (s, e) => raised = e.ExceptionObject;
                return app;
            }, "/HelpPivot.xaml");
            Assert.IsType<KeyNotFoundException>(raised);
            Assert.False(Device.Running);
        }
    }
}
