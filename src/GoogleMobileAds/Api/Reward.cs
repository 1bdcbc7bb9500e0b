using System;

namespace GoogleMobileAds.Api
{
    // Holds information for a reward granted for showing RewardedAd
    public class Reward : EventArgs
    {

    }
}
