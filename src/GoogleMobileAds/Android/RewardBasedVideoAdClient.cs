/*
 * An AndroidJavaProxy subclass whose constructor passes a null interface name to the base and
 * declares nothing else.
 */
using Object = UnityEngine.Object;

namespace GoogleMobileAds.Android
{
    using System;
    using UnityEngine;

    using GoogleMobileAds.Api;
    using GoogleMobileAds.Common;

    public class RewardBasedVideoAdClient : AndroidJavaProxy
    {
        public RewardBasedVideoAdClient() : base((string)null)
        {
        }
    }
}
