/*
 * A plain empty class, not an interface, that declares no members.
 */
#region

using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;

#endregion

namespace GoogleMobileAds.Common
{
    public class IAdLoaderClient
    {

    }
}
