using UnityEngine;

namespace GoogleMobileAds.Common
{
    using UnityEngine;

    // Interacts with Google Mobile Ads.
    public class IMobileAdsClient
    {

    }
}
