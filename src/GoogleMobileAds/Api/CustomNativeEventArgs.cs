/*
 * An event argument type deriving from EventArgs that carries no data.
 */
#region

using System;

#endregion

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {

    }
}
