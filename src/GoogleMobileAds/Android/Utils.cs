#if UNITY_ANDROID

namespace GoogleMobileAds.Android
{

    using UnityEngine;

    internal class Utils
    {

    }

}

#endif
