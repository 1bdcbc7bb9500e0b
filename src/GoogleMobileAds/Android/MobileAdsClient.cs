/*
 * A class with only a private constructor, so no other class can create it.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    public class MobileAdsClient
    {
        private MobileAdsClient()
        {
        }
    }
}
