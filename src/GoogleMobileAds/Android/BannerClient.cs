#if UNITY_ANDROID
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    public class BannerClient : AndroidJavaProxy
    {
        public BannerClient() : base((string)null)
        {
        }
    }
}
#endif
