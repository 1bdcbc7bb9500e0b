/*
 * A plain empty class, not an interface, that declares no members.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public class IRewardBasedVideoAdClient
    {

    }
}
