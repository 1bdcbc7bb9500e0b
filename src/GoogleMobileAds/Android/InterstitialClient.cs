/*
 * An AndroidJavaProxy built with a null interface name and no members.
 */
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Android
{
    public class InterstitialClient : AndroidJavaProxy
    {
        public InterstitialClient() : base((string)null)
        {
        }
    }
}
