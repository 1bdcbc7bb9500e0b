namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    // Represents the size of an ad.
    public class AdSize
    {
        /// <summary>
        /// Width and height are accepted but not stored, so the instance holds no size.
        /// </summary>
        public AdSize(int width, int height)
        {
        }
    }
}
