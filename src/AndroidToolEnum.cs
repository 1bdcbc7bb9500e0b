/// <summary>
/// Rewarded video types; the Android side sends the value back as text to AdSuccessCallBack.
/// </summary>
public enum AndroidToolEnum
{
    None = 0,
    AddCoin,
    UnLockLevel
}
