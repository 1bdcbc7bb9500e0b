/// <summary>
/// Ad outcomes that the post command's "result" key parses into.
/// </summary>
public enum EAdsResult
{
    Success,
    Finished,
    Skipped,
    Failed
}
