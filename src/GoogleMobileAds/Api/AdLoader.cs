/*
 * The constructor is private and takes a Builder; Builder accepts an ad unit id but keeps nothing.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class AdLoader
    {
        private AdLoader(Builder builder)
        {
        }

        public class Builder
        {
            public Builder(string adUnitId)
            {
            }
        }
    }
}
