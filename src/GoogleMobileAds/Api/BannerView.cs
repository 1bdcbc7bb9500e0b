/*
 * A banner view whose constructor takes an ad unit id, size and position but stores none of them.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    // Defines the banner view
    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }
    }
}
