using System.Collections.Generic;

// A Facebook friend as the graph gave it, and whether the game server knows of the friendship yet.
public class FacebookFriendData
{
    private Dictionary<string, object> _data = new Dictionary<string, object>();

    public string Id
    {
        get { return _data.stringValue("id"); }
    }

    public bool Synced
    {
        get { return _data.boolValue("synced"); }
        set { _data["synced"] = value; }
    }

    // What is saved, and read back by Reload.
    public Dictionary<string, object> Data
    {
        get { return _data; }
    }

    public void Reload(Dictionary<string, object> data)
    {
        _data = new Dictionary<string, object>(data);
    }
}
