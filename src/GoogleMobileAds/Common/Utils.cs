/*
 * An internal empty class, visible only inside its own assembly.
 */
#region


#endregion

namespace GoogleMobileAds.Common
{
  internal class Utils
  {
  }
}
