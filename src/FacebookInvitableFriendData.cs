using System.Collections.Generic;

// A Facebook friend who can be invited: the invite token the graph gives as its id, the name, and whether invited.
public class FacebookInvitableFriendData
{
    public string Token;
    public string Name;
    public bool Invited;

    public void Reload(Dictionary<string, object> data)
    {
        Token = data.stringValue("id");
        Name = data.stringValue("name", string.Empty);
    }
}
