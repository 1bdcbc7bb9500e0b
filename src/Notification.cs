using System.Collections.Generic;

/// <summary>
/// A posted message: its name, who posted it and its values by key.
/// </summary>
public class Notification
{
    public string name;
    public object sender;
    public Dictionary<string, object> userInfo;

    public Notification(string name, object sender, Dictionary<string, object> userInfo)
    {
        this.name = name;
        this.sender = sender;
        this.userInfo = userInfo ?? new Dictionary<string, object>();
    }
}
