/*
 * A plain class, not an interface, that declares no members of its own.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using GoogleMobileAds.Api.Mediation;
    using UnityEngine;

    public class IBannerClient
    {

    }
}
