#if UNITY_ANDROID
#region

using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

#endregion

namespace GoogleMobileAds.Android
{
    public class AdLoaderClient : AndroidJavaProxy
    {
        public AdLoaderClient(AdLoader unityAdLoader) : base((string)null)
        {
        }
    }
}
#endif
