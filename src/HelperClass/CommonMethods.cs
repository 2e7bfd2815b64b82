/*
 * Opens the Marketplace review page; the rate buttons on MainPage and TransformedImage both call
 * it.
 */
using Microsoft.Phone.Tasks;

namespace PhotoRotator.HelperClass
{
    public static class CommonMethods
    {
        public static void ShowMarketplaceReviewTask()
        {
            var marketplaceReviewTask = new MarketplaceReviewTask();
            marketplaceReviewTask.Show();
        }
    }
}
