/// <summary>
/// Ad readiness states that the post command's "state" key parses into.
/// </summary>
public enum EAdsReadyState
{
    NotReady,
    Ready,
    Expired
}
