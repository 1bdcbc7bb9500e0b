/// <summary>
/// The two ad formats: interstitial and rewarded.
/// </summary>
public enum EAdsType
{
    Interstitial,
    Rewarded
}
