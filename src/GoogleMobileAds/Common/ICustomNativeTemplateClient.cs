/*
 * An empty class whose instances CustomNativeTemplateAd's internal constructor accepts.
 */
#region

using GoogleMobileAds.Api;
using UnityEngine;

#endregion

namespace GoogleMobileAds.Common
{
    public class ICustomNativeTemplateClient
    {

    }
}
