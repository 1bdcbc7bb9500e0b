#if UNITY_ANDROID
#region

using UnityEngine;

#endregion

namespace GoogleMobileAds.Android
{
    internal class CustomNativeTemplateClient
    {
        public CustomNativeTemplateClient(AndroidJavaObject customNativeAd)
        {
        }
    }
}
#endif
