/*
 * A native template ad that only code in the same assembly can create, from a client it does not
 * store.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;
    using UnityEngine;

    public class CustomNativeTemplateAd
    {
        internal CustomNativeTemplateAd(ICustomNativeTemplateClient client)
        {
        }
    }
}
