using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // Interstitial ads are full-screen ads that can be shown at natural transition
    // points in your app such as between activities or during the pausing and
    // resuming of an activity.
    public class InterstitialAd
    {
        /// <summary>
        /// The constructor does not copy its argument here, so adUnitId stays null after
        /// construction.
        /// </summary>
        public string adUnitId;

        // Creates an InterstitialAd.
        public InterstitialAd(string adUnitId)
        {
        }
    }
}
