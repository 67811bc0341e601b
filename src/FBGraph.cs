/*
 * Each query goes through FB.API, and its answer is handled later in a callback. The friend,
 * invitable-friend and request queries pass on only successful answers, so after a failure
 * FacebookManager keeps what it had. GetPlayerInfo always reports, with null on error. Pictures
 * are asked at 120×120 and lists at up to 100 entries.
 */
using System.Collections.Generic;
using Facebook.Unity;

// The graph queries of Facebook's "Friend Smash!" sample, as the game kept them: the answers go to FacebookManager.
public static class FBGraph
{
    public static void GetPlayerInfo()
    {
        FB.API("/me?fields=id,name,email,picture.width(120).height(120)", HttpMethod.GET, result =>
        {
            DataHandler<FacebookManager>.Instance.SetPlayerInfo(result.Error == null ? result.ResultDictionary as Dictionary<string, object> : null);
        });
    }

    public static void GetFriends()
    {
        FB.API("/me/friends?fields=id,name,picture.width(120).height(120)&limit=100", HttpMethod.GET, result =>
        {
            if (result.Error == null)
            {
                DataHandler<FacebookManager>.Instance.SetFriends(Data(result));
            }
        });
    }

    public static void GetInvitableFriends()
    {
        FB.API("/me/invitable_friends?fields=id,name,picture.width(120).height(120)&limit=100", HttpMethod.GET, result =>
        {
            if (result.Error == null)
            {
                DataHandler<FacebookManager>.Instance.SetInvitableFriends(Data(result));
            }
        });
    }

    public static void GetAppRequests()
    {
        FB.API("/me/apprequests?fields=id,from,to,data,created_time", HttpMethod.GET, result =>
        {
            if (result.Error == null)
            {
                DataHandler<FacebookManager>.Instance.SetAppRequests(Data(result));
            }
        });
    }

    public static void DeleteAppRequest(string requestId)
    {
        // The request id is the graph path. On success FacebookManager is told only that a delete
        // succeeded, not which one.
        FB.API("/" + requestId, HttpMethod.DELETE, result =>
        {
            if (result.Error == null)
            {
                DataHandler<FacebookManager>.Instance.DeletedAppRequest();
            }
        });
    }

    private static List<object> Data(IGraphResult result)
    {
        object data;
        result.ResultDictionary.TryGetValue("data", out data);
        // A missing "data" entry, or one that is not a list, gives an empty list.
        return data as List<object> ?? new List<object>();
    }
}
