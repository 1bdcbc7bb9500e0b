/*
 * A plain empty class, not an interface, with no declared members.
 */
using UnityEngine;

namespace GoogleMobileAds.Common
{
    using UnityEngine;

    public class IInterstitialClient
    {

    }
}
