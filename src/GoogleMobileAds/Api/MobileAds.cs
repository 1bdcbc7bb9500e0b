#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Api
{
    /// Central access point for Google Mobile Ads interactions.
    public class MobileAds
    {

    }
}
