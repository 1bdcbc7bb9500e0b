/*
 * A factory class whose only member is an empty public constructor.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds
{
    public class GoogleMobileAdsClientFactory
    {
        public GoogleMobileAdsClientFactory()
        {
        }
    }
}
