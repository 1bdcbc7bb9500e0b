/// <summary>
/// Pairs an ad zone identifier string with the kind of ad it serves.
/// </summary>
public class AdZoneIdType
{
    public string zoneId;
    public EAdsType adType;

    public AdZoneIdType(string zoneId, EAdsType adType)
    {
        this.zoneId = zoneId;
        this.adType = adType;
    }
}
