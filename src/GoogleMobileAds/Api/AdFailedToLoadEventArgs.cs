/*
 * An event argument type deriving from EventArgs that adds no data.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {

    }
}
