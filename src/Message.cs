/// <summary>
/// Names the notification keys used with NotificationCenter, each string equal to its field name;
/// the fields are static but can be reassigned.
/// </summary>
public class Message
{
    public static string Purchaser_Initialized = "Purchaser_Initialized";
    public static string Purchaser_Purchase_Completed = "Purchaser_Purchase_Completed";

    public static string AdsManager_Ads_WatchFinished = "AdsManager_Ads_WatchFinished";
    public static string AdsManager_Ads_RequestFinished = "AdsManager_Ads_RequestFinished";

}
