#region


#endregion

namespace GoogleMobileAds.Api.Mediation
{
    // Extras bundle to be sent to an ad network.
    public class MediationExtras
    {

    }
}
