/*
 * AdRequest has only a private constructor taking a Builder, and the nested Builder has an empty
 * constructor and no members.
 */
using GoogleMobileAds.Api.Mediation;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Api.Mediation;
    using GoogleMobileAds.Common;

    public class AdRequest
    {
        private AdRequest(Builder builder)
        {
        }

        public class Builder
        {
            public Builder()
            {
            }
        }
    }
}
