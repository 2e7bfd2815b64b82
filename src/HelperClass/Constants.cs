using System;

namespace PhotoRotator.HelperClass
{
    public static class Constants
    {
        #region Web Constant

        /// <summary>
        /// Both help URIs open the same page and differ only in the tab query value that HelpPivot
        /// reads to choose its pivot item.
        /// </summary>
        public static Uri AboutTabUri = new Uri(@"/HelpPivot.xaml?tab=about", UriKind.Relative);
        public static Uri HelpTabUri = new Uri(@"/HelpPivot.xaml?tab=help", UriKind.Relative);
        public static Uri TransformPageUri = new Uri(@"/TransformedImage.xaml", UriKind.Relative);

        #endregion
    }
}
