/*
 * An empty class with no fields, methods or constructors of its own.
 */
#region

using GoogleMobileAds.Api;
using GoogleMobileAds.Api.Mediation;

#endregion

namespace GoogleMobileAds.Common
{
    public class DummyClient
    {

    }
}
