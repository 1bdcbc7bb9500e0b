/*
 * Holds a public ad unit id field, and its private constructor blocks construction from other
 * classes.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;
    using UnityEngine;

    public class RewardBasedVideoAd
    {
        public string adUnitId;

        private RewardBasedVideoAd()
        {
        }
    }
}
