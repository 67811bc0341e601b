/*
 * Wraps the Facebook Unity SDK for the game: it starts and activates the SDK, logs the player in,
 * and takes in the player's profile, friends, invitable friends and received app requests. Friends
 * and sent requests are kept in memory and also mirrored into the "friends" and "requests" entries
 * of the inherited _userData store. The login path runs Login, then FB.Init if needed, then
 * PromptForLogin, then OnLoginComplete, which fires the FBGraph queries whose parsed results come
 * in through SetPlayerInfo, SetFriends, SetInvitableFriends and SetAppRequests. Sent requests are
 * pushed to the game server one at a time through SyncRequest and AddRequestHandler. Received
 * invites are completed through CheckInviteRequests and CompleteRequestHandler, then deleted one
 * at a time through DeleteAppRequest and DeletedAppRequest. FacebookRequestData holds one request
 * and converts it to and from a dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Facebook.Unity;

public delegate void OnFacebookLoginSuccess();

/// <summary>
/// The argument is null when the profile fetch failed, because SetPlayerInfo passes its input
/// straight through.
/// </summary>
public delegate void OnFacebookGetPlayerInfoResult(Dictionary<string, object> data);

public delegate void OnFacebookLoginFail();

/// <summary>
/// A null argument means the request failed, was cancelled or gave no request id. Otherwise it
/// carries the recorded request.
/// </summary>
public delegate void OnFacebookAppRequestResult(FacebookRequestData requestData);

public class FacebookManager : DataHandler<FacebookManager>
{
    /// <summary>
    /// This value goes into a request's data payload as "requestType", and CheckInviteRequests uses
    /// it to select received invites.
    /// </summary>
    public const string RequestTypeInvite = "invite";
    /// <summary>
    /// Caps how many unsynced friend ids SyncFriends puts into one batch.
    /// </summary>
    public const int SyncFriendLimit = 50;
    /// <summary>
    /// Set from the Graph profile in SetPlayerInfo or by TestLogin. While it is null,
    /// GetUserPicture falls back to LocalSavePlayerImgUrl and IsNeedUploadUserPicture returns
    /// false.
    /// </summary>
    public string PlayerImgUrl;
    /// <summary>
    /// The last picture URL recorded by SaveUploadUserPictureUrl, read back on reload from the
    /// "LocalSavePlayerImgUrl" user-data key.
    /// </summary>
    public string LocalSavePlayerImgUrl;
    public event OnFacebookLoginSuccess LoginSuccessEvent;
    public event OnFacebookGetPlayerInfoResult GetPlayerInfoResultEvent;
    public event OnFacebookLoginFail LoginFailEvent;
    public event OnFacebookAppRequestResult AppRequestResultEvent;

    public static bool IsLoggedIn
    {
        get
        {
            return FB.IsLoggedIn;
        }
    }

    public static bool IsInitialized
    {
        get
        {
            return FB.IsInitialized;
        }
    }

    public static bool HavePublishActions
    {
        get
        {
            // The IsLoggedIn check comes first, so the access token is only read when a session
            // exists.
            return FB.IsLoggedIn && (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains("publish_actions");
        }
    }

    /// <summary>
    /// Keyed by Facebook id. It holds the same entries as the persisted "friends" dictionary, but
    /// as parsed objects.
    /// </summary>
    private Dictionary<string, FacebookFriendData> _myFriends;

    public Dictionary<string, FacebookFriendData> MyFriends
    {
        get
        {
            return _myFriends;
        }
    }


    //邀请的朋友
    public List<FacebookInvitableFriendData> _invitableFriends;

    // 头像集合
    private Dictionary<string, Texture> _avatarTextures;

    // 玩家请求
    public Dictionary<string, FacebookRequestData> _requestDatas;

    //玩家接受到请求
    public Dictionary<string, FacebookRequestData> _receiveDatas;

    // 请求中的数据
    private FacebookRequestData _requestingData;

    // 删除中的请求
    private FacebookRequestData _deletingData;

    /// <summary>
    /// OnLoadUserData clears and fills these collections without null checks, so they must be
    /// created before ReloadUserData runs.
    /// </summary>
    protected override void OnInit()
    {
        _myFriends = new Dictionary<string, FacebookFriendData>();
        _invitableFriends = new List<FacebookInvitableFriendData>();
        _avatarTextures = new Dictionary<string, Texture>();
        _dataSaveType = DataSaveType.DB;
        _requestDatas = new Dictionary<string, FacebookRequestData>();
        _receiveDatas = new Dictionary<string, FacebookRequestData>();
        _tableName = "facebook";
        _isFacebookShareLogin = false;
        ReloadUserData();
    }

    /// <summary>
    /// Replaces the stored data with an empty dictionary, then saves and reloads it. GetFriends and
    /// GetRequests then recreate empty "friends" and "requests" entries, so the in-memory caches
    /// come back empty.
    /// </summary>
    public void ClearFacebookUserData()
    {
        _userData = new Dictionary<string, object>();
        _isFacebookShareLogin = false;
        SaveUserData();
        ReloadUserData();
    }

    /// <summary>
    /// Drops every subscriber of all five events, including MyFriendsUpdateEvent, which is declared
    /// further down.
    /// </summary>
    public override void RemoveDelegate()
    {
        LoginSuccessEvent = null;
        LoginFailEvent = null;
        GetPlayerInfoResultEvent = null;
        AppRequestResultEvent = null;
        MyFriendsUpdateEvent = null;
    }

    /// <summary>
    /// Rebuilds the friend and sent-request caches from persisted data. _receiveDatas and
    /// _invitableFriends are not persisted and are left untouched here. Entries are keyed by the id
    /// read back from each record, not by the outer dictionary key.
    /// </summary>
    protected override void OnLoadUserData()
    {
        // 加载朋友
        _myFriends.Clear();
        _requestDatas.Clear();
        Dictionary<string, object> friends = GetFriends();
        foreach (KeyValuePair<string, object> item in friends)
        {
            Dictionary<string, object> friendData = item.Value.toDictionary();
            FacebookFriendData data = new FacebookFriendData();
            data.Reload(friendData);
            _myFriends.Add(data.Id, data);
        }

        Dictionary<string, object> requests = GetRequests();
        foreach (KeyValuePair<string, object> item in requests)
        {
            Dictionary<string, object> requestData = item.Value.toDictionary();
            FacebookRequestData data = new FacebookRequestData();
            data.Reload(requestData);
            _requestDatas.Add(data.RequestId, data);
        }
        LocalSavePlayerImgUrl = GetUserDataString("LocalSavePlayerImgUrl");

        if (!CommonConfig.IsProduction())
        {
            Common.Log("Facebook OnLoadUserData friendlists " + JsonParse.SerializeObject(friends));
        }
    }

    /// <summary>
    /// Creates the "friends" entry on first use so callers can always add to the result. Callers
    /// that change it pass it back to SetUserData.
    /// </summary>
    private Dictionary<string, object> GetFriends()
    {
        Dictionary<string, object> friendDictionary = _userData.dictionaryValue<string, object>("friends");
        if (friendDictionary == null)
        {
            friendDictionary = new Dictionary<string, object>();
            SetUserData("friends", friendDictionary);
        }
        if (!CommonConfig.IsProduction())
        {
            Common.Log("GetFriends " + JsonParse.SerializeObject(friendDictionary));
        }
        return friendDictionary;
    }

    private Dictionary<string, object> GetRequests()
    {
        Dictionary<string, object> requestsDic = _userData.dictionaryValue<string, object>("requests");
        if (requestsDic == null)
        {
            requestsDic = new Dictionary<string, object>();
            SetUserData("requests", requestsDic);
        }
        return requestsDic;
    }

    #region 登入登出

    /// <summary>
    /// Only initializes and activates the SDK and never shows a login prompt. When the SDK is not
    /// yet initialized, activation runs in the FB.Init callback.
    /// </summary>
    public void InitOrActivate()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            FB.Init(
                () =>
                {
                    FB.ActivateApp();
                },
                OnHideUnity
            );
        }
    }

    // 登出
    public void Logout()
    {
        FB.LogOut();
    }


    // Facebook登入请求
    public void Login(bool isFacebookShareLogin = false)
    {
        // Remembered so that every later UserBaseDataHandler.FacebookLogin call, on success or
        // failure, receives the same flag.
        _isFacebookShareLogin = isFacebookShareLogin;
        if (!IsInitialized)
        {
            // FB.Init completes asynchronously, so the login prompt continues from OnInitComplete.
            FB.Init(this.OnInitComplete, this.OnHideUnity);
        }
        else
        {
            PromptForLogin();
        }
    }

    private void OnInitComplete()
    {
        FB.ActivateApp();
        PromptForLogin();
    }

    /// <summary>
    /// Passed to FB.Init as its hide-Unity callback; it only writes to the log.
    /// </summary>
    public void OnHideUnity(bool isGameShown)
    {
        Common.Log(String.Format("Success Response: OnHideUnity Called {0}\n", isGameShown));
        Common.Log("Is game shown: " + isGameShown);
    }

    private void PromptForLogin()
    {
        if (IsLoggedIn)
        {
            Common.Log("Facebook 已经登录了，处理登录");
            // With an existing session, a null result is enough, because OnLoginComplete judges
            // success by IsLoggedIn and not by the result.
            this.OnLoginComplete(null);
        }
        else
        {
            Common.Log("申请授权登录");
            // Only read permissions are requested here, so HavePublishActions stays false unless
            // publish_actions was granted some other way.
            var permissions = new List<string>() { "public_profile", "email" };
            FB.LogInWithReadPermissions(permissions, this.OnLoginComplete);
        }
    }

    /// <summary>
    /// Success is judged by FB.IsLoggedIn, so a null result works. On failure, a warning is logged
    /// only for errors that are not cancellations. The fail event is still raised, and
    /// FacebookLogin is still called without profile data.
    /// </summary>
    private void OnLoginComplete(ILoginResult result)
    {
        if (IsLoggedIn)
        {
            Common.Log("登录成功 获取用户信息");
            if (LoginSuccessEvent != null)
            {
                LoginSuccessEvent();
            }
            // Cleared before the fetch because SetInvitableFriends skips ids it already holds.
            // Without this, stale entries and their Invited flags would survive a new login.
            _invitableFriends.Clear();
            FBGraph.GetPlayerInfo();
            FBGraph.GetFriends();
            FBGraph.GetInvitableFriends();
            FBGraph.GetAppRequests();
        }
        else
        {
            Common.Log("登录失败");
            if (result != null && !result.Cancelled)
            {
                Debug.LogWarningFormat("Facebook Login Failed, Error: {0}, RawResult: {1}",
                    result.Error != null ? result.Error : string.Empty,
                    result.RawResult != null ? result.RawResult : string.Empty);
            }

            if (LoginFailEvent != null)
            {
                LoginFailEvent();
            }
            DataHandler<UserBaseDataHandler>.Instance.FacebookLogin(_isFacebookShareLogin);
        }
    }

    /// <summary>
    /// Username keeps its empty default and Email keeps "unknown" until SetPlayerInfo receives a
    /// profile.
    /// </summary>
    public string Username = string.Empty;
    public string Email = "unknown";

    /// <summary>
    /// A non-null profile sets the name, email and picture URL, then logs in to the game with that
    /// profile. A null profile logs in to the game without data. In both cases
    /// GetPlayerInfoResultEvent is raised with the same argument.
    /// </summary>
    public void SetPlayerInfo(Dictionary<string, object> userData)
    {
        if (userData != null)
        {
            Username = userData.stringValue("name");
            Email = userData.stringValue("email", "unknown");
            if (!CommonConfig.IsProduction())
            {
                Common.Log("SetPlayerInfo json "+ JsonParse.SerializeObject(userData));
            }
            PlayerImgUrl = GraphUtil.DeserializePictureURL(userData);
            DataHandler<UserBaseDataHandler>.Instance.FacebookLogin(_isFacebookShareLogin, userData);
        }
        else
        {
            DataHandler<UserBaseDataHandler>.Instance.FacebookLogin(_isFacebookShareLogin);
        }
        if (GetPlayerInfoResultEvent != null)
        {
            GetPlayerInfoResultEvent(userData);
        }
    }

    /// <summary>
    /// Runs the same game-login path as SetPlayerInfo with a fixed profile and never contacts
    /// Facebook. Username and Email are left unchanged.
    /// </summary>
    public void TestLogin() {
		//测试数据
		string FacebookID="100000000000001";
		string FacebookName="Test Player";
		string playerImgUrl="https://avatar.example/profilepic/?asid=100000000000001&" +
			"height=320&width=320";
        Dictionary<string,object> userData = new Dictionary<string, object>();
        userData.Add("name",FacebookName);
        userData.Add("id",FacebookID);
		userData.Add("playerImgUrl",playerImgUrl);
        PlayerImgUrl = playerImgUrl;
        DataHandler<UserBaseDataHandler>.Instance.FacebookLogin(_isFacebookShareLogin,userData);
        if (GetPlayerInfoResultEvent != null)
        {
            GetPlayerInfoResultEvent(userData);
        }

    }
	#endregion

	#region  社交头像
	//获取头像
	public void GetUserPicture(string platformKey, string platformId)
    {
        // 需要从URL中下载
        bool hasPicture = Global.Instance.CheckPlatformAvatarExists(platformKey, platformId);
        // The locally cached avatar path is used first. When no local copy exists, the URL falls
        // back to PlayerImgUrl, or to LocalSavePlayerImgUrl when PlayerImgUrl is null.
        string graphUrl = Global.Instance.GetPlatformAvatarPath(platformKey, platformId);
        if (!hasPicture)
        {
            Common.Log("本地没有社交 hasPicture ");
            //如果从游戏登录的话，直接用游戏服务器的头像
            if (PlayerImgUrl==null)
            {
                graphUrl = LocalSavePlayerImgUrl;
            }
            else{
                graphUrl = PlayerImgUrl;
            }
        }
        Common.Log("facebook 下载URL  " + graphUrl);
        UserAvatarData userAvatarData = ConfigHandler<UserAvatarDataHander>.Instance.LoadPlatformAvatarTexture(platformKey, platformId, graphUrl);
        userAvatarData.AutoDelete = true;
        userAvatarData.DoLoadAvatarTexture((results) =>
        {
            Texture2D texture2D = results.objectValue("texture", null) as Texture2D;
            // Reports whether a texture came back before any saving happens, so a failed load is
            // reported too.
            ConfigHandler<UserAvatarDataHander>.Instance.PlatformGetUserPicture(texture2D != null);
            if (texture2D != null)
            {
                // Only the current player's own avatar records its URL as uploaded and writes a
                // PNG-encoded copy under the game user-id avatar path. Friends' avatars are not
                // saved.
                if (DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.platformId == platformId)
                {
                    SaveUploadUserPictureUrl();
                    string userId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId.toString();
                    string gamePath = Global.Instance.GetUserAvatarPath(userId);
                    byte[] tmpJpg = texture2D.EncodeToPNG();
                    Global.Instance.SaveAvatarImagePath(tmpJpg, gamePath);
                }
            }
        });
    }
    #endregion

    #region 朋友

    /// <summary>
    /// Merges the incoming friends: only ids not yet in _myFriends are added, so existing entries
    /// keep their Synced flag. Persists only when something was added. The update event fires on
    /// every call, even when nothing changed.
    /// </summary>
    public void SetFriends(List<object> datas)
    {
        Dictionary<string, object> friendDictionary = GetFriends();
        bool hasNew = false;
        for (int i = 0; i < datas.Count; i++)
        {
            Dictionary<string, object> friendData = datas.dictionaryValue(i);
            FacebookFriendData data = GetFriendData(friendData.stringValue("id"));
            if (data == null)
            {
                data = new FacebookFriendData();
                data.Reload(friendData);
                _myFriends.Add(data.Id, data);
                friendDictionary[data.Id] = data.Data;
                hasNew = true;
            }
        }
        if (hasNew)
        {
            SetUserData("friends", friendDictionary);
        }
        if (MyFriendsUpdateEvent != null)
        {
            MyFriendsUpdateEvent();
        }
    }

    /// <summary>
    /// Raised at the end of every SetFriends call.
    /// </summary>
    public event OnMyFriendsUpdate MyFriendsUpdateEvent;

    /// <summary>
    /// 获取一批可邀请的朋友
    /// </summary>
    /// <param name="limit"></param>
    /// <returns></returns>
    public List<FacebookInvitableFriendData> GetInvitableFriends(int limit)
    {
        // Returns uninvited friends in list order. For example, with 5 uninvited and limit 3 it
        // returns the first 3; a limit of 5 or more returns all 5. A negative limit makes GetRange
        // throw ArgumentOutOfRangeException.
        List<FacebookInvitableFriendData> list = _invitableFriends.FindAll(x => !x.Invited);
        if (limit >= list.Count)
        {
            return list;
        }
        return list.GetRange(0, limit);
    }

    /// <summary>
    /// 获取邀请朋友搜索结果
    /// </summary>
    /// <param name="searchPattern"></param>
    /// <param name="limit"></param>
    /// <returns></returns>
    public List<FacebookInvitableFriendData> GetSearchResultOfInvitableFriends(string searchPattern, int limit)
    {
        List<FacebookInvitableFriendData> list = _invitableFriends.FindAll(x =>
        {
            // Case-insensitive prefix match on the name that also skips invited friends. An empty
            // pattern matches every uninvited friend.
            return x.Name.StartsWith(searchPattern, StringComparison.OrdinalIgnoreCase) && !x.Invited;
        });
        if (limit >= list.Count)
        {
            return list;
        }
        return list.GetRange(0, limit);
    }

    public FacebookInvitableFriendData GetInvitableFriendData(string token)
    {
        // Returns the first friend whose Token equals the argument, or null.
        return _invitableFriends.Find(x => x.Token == token);
    }

    public Texture GetInvitableFriendAvatar(string token)
    {
        // _avatarTextures is filled only by LoadAvatarFromURL, keyed by URL. This lookup therefore
        // finds a texture only when the given key was loaded as a URL.
        return _avatarTextures.objectValue(token, null);
    }

    /// <summary>
    /// Appends only entries whose "id" lookup finds nothing, keeps existing ones and raises no
    /// event.
    /// </summary>
    public void SetInvitableFriends(List<object> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            Dictionary<string, object> userData = datas.dictionaryValue(i);
            FacebookInvitableFriendData data = GetInvitableFriendData(userData.stringValue("id"));
            if (data == null)
            {
                data = new FacebookInvitableFriendData();
                data.Reload(userData);
                _invitableFriends.Add(data);
            }
        }
    }

    /// <summary>
    /// 根据URL加载头像
    /// </summary>
    /// <param name="url"></param>
    /// <param name="result"></param>
    public void LoadAvatarFromURL(string url, GetUserAvatarResult result)
    {
        Texture texture;
        if (_avatarTextures.TryGetValue(url, out texture))
        {
            result(texture);
        }
        else
        {
            GraphUtil.LoadImgFromURL(url,
                (obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    _avatarTextures[url] = obj;
                    result(obj);
                }
            );
        }
    }
    #endregion

    #region 朋友建里关系

    /// <summary>
    /// True only when a fresh URL exists and differs from the last saved one. For example,
    /// PlayerImgUrl "a" with saved null or "b" gives true; saved "a" gives false; PlayerImgUrl null
    /// always gives false.
    /// </summary>
    public bool IsNeedUploadUserPicture()
    {
        if (PlayerImgUrl == null)
        {
            return false;
        }
        else
        {
            if (LocalSavePlayerImgUrl == null)
            {
                return true;
            }
            else
            {
                if (!LocalSavePlayerImgUrl.Equals(PlayerImgUrl))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Does nothing when there is no fresh URL. Otherwise it mirrors the URL into the field and
    /// into user data; SaveUserData is not called here.
    /// </summary>
    public void SaveUploadUserPictureUrl()
    {
        if (PlayerImgUrl == null)
        {
            return;
        }
        LocalSavePlayerImgUrl = PlayerImgUrl;
        SetUserData("LocalSavePlayerImgUrl", LocalSavePlayerImgUrl);
    }


    /// <summary>
    /// 刷新我收到的邀请
    /// </summary>
    public void SetAppRequests(List<object> datas)
    {
        _receiveDatas.Clear();
        foreach (object obj in datas)
        {
            Dictionary<string, object> data = obj.toDictionary();

            if (!CommonConfig.IsProduction())
            {
                Common.Log("SetAppRequests data " + JsonParse.SerializeObject(data));
            }
            FacebookRequestData requestData = new FacebookRequestData();
            // Keeps the part of the Graph id before the first underscore, so "123_456" becomes
            // "123". DeleteAppRequest later rebuilds the full id by appending "_" and ToId.
            requestData.RequestId = data.stringValue("id").Split('_')[0];
            requestData.FromId = data.dictionaryValue("from").stringValue("id");
            requestData.ToId = data.dictionaryValue("to").stringValue("id");
            // DateTime.ParseExact throws FormatException when the text does not match the pattern,
            // which stops processing of the remaining requests.
            DateTime dateTime = DateTime.ParseExact(data.stringValue("created_time"),  "yyyy-MM-ddTHH:mm:ss+ffff", System.Globalization.CultureInfo.InvariantCulture);
            string dateTimeStr = Common.DateTimeToGreenwichTimestamp(dateTime,NTPManger.UnixDateTime);
            // The timestamp string is parsed as a double and then converted to int for
            // RequestTime.
            requestData.RequestTime = (double.Parse(dateTimeStr)).toInt();
            string dataString = data.stringValue("data");
            Common.Log("dataString "+ dataString);
            // A request without a data payload has no type and is marked Completed at once.
            // GetReceiveRequests never lists it, but GetCompletedRequest can pick it for deletion.
            if (string.IsNullOrEmpty(dataString))
            {
                requestData.RequestType = null;
                requestData.Completed = true;
            }
            else
            {
                Dictionary<string, object> request = JsonParse.DeserializeObject<Dictionary<string, object>>(dataString);
                requestData.RequestType = request.stringValue("requestType");
            }
            // Add throws ArgumentException if two requests share the same id prefix.
            _receiveDatas.Add(requestData.RequestId, requestData);
            Debug.LogFormat("receive request with id:{0}", requestData.RequestId);
        }
    }

    /// <summary>
    /// Keeps requests that have a non-empty type, match requestType exactly (case-sensitive) and
    /// are not completed. They come out in dictionary enumeration order.
    /// </summary>
    public List<FacebookRequestData> GetReceiveRequests(string requestType)
    {
        List<FacebookRequestData> list = new List<FacebookRequestData>();
        foreach (KeyValuePair<string, FacebookRequestData> item in _receiveDatas)
        {
            FacebookRequestData data = item.Value;
            if (string.IsNullOrEmpty(data.RequestType))
            {
                continue;
            }
            if (!data.RequestType.Equals(requestType))
            {
                continue;
            }
            if (data.Completed)
            {
                continue;
            }
            list.Add(data);
        }
        return list;
    }

    public void CheckRequests()
    {
        CheckInviteRequests();
    }

    /// <summary>
    /// 检查邀请请求,目前直接完成所有邀请请求
    /// </summary>
    public void CheckInviteRequests()
    { 
        bool bindfacebook = DataHandler<UserBaseDataHandler>.Instance.CheckFacebookBindSocial();
        if (!bindfacebook)
        {
            Common.Log("没有绑定");
            //没有绑定的话，跳出流程
            return;
        }

        //只有绑定后，才会处理请求的信息
        List<FacebookRequestData> list = GetReceiveRequests(FacebookManager.RequestTypeInvite);
        if (list.Count == 0)
        {
            Common.Log("没有请求");
            return;
        }
        //只处理一个请求就可以了
        FacebookRequestData targetRequestData = list.objectValue(0);

        List<string> requestIdList = new List<string>();
        for (int i = 0; i < list.Count; i++)
        {
            FacebookRequestData requestData = list.objectValue(i);
            if (!requestData.FromId.Equals(targetRequestData.FromId))
            {
                continue;
            }
            if (requestData.Completed)
            {
                continue;
            }
            requestIdList.Add(requestData.RequestId);
        }

        if (!CommonConfig.IsProduction())
        {
            Common.Log("请求ids " + JsonParse.SerializeObject(requestIdList));
        }

        CompleteRequest(Utilities.ToCommaSeparateList(requestIdList), targetRequestData.FromId, targetRequestData.ToId, targetRequestData.RequestType); 
    }

    /// <summary>
    /// No activity indicator and no error popup are shown, so a failure is silent to the player.
    /// </summary>
    public void CompleteRequest(string requestId, string fromId, string toId, string requestType)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest("Friend", "completeRequest", CompleteRequestHandler);
        request.IndicatorType = GameHTTP.ActivityIndicatorType.None;
        request.PopupType = GameHTTP.ErrorPopupType.None;
        request.SetParams("platform", UserBaseDataHandler.FacebookIdKey);
        request.SetParams("requestId", requestId);
        request.SetParams("requestType", requestType);
        request.SetParams("fromId", fromId);
        request.SetParams("toId", toId);
        request.RequestStart();
    }

    void CompleteRequestHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        // On error nothing is marked, so the same invites are selected again on the next
        // CheckRequests call.
        if (response.ErrorCode != GameHTTP.ErrorType.None)
        { 
            return;
        }
        string requestId = request.Params.stringValue("requestId");
        // Splits the comma-joined id list sent in CompleteRequest. The indexer throws if an id is
        // no longer in _receiveDatas, for example after SetAppRequests replaced the set.
        string[] requestIdList = requestId.Split(',');
        foreach (string tmpRequestId in requestIdList)
        {
            FacebookRequestData requestData = _receiveDatas[tmpRequestId];
            requestData.Completed = true;    
        }
        // Re-checking first moves on to the next sender's invites. Deletion then starts on the
        // completed ones; its own guard keeps it to one delete at a time.
        CheckRequests();
        DeleteAppRequest();
    }

    /// <summary>
    /// Returns the first completed request in enumeration order, or null if there is none.
    /// </summary>
    public FacebookRequestData GetCompletedRequest()
    {
        FacebookRequestData data = null;
        foreach (KeyValuePair<string, FacebookRequestData> item in _receiveDatas)
        {
            FacebookRequestData value = item.Value;
            if (value.Completed)
            {
                data = value;
                break;
            }
        }
        return data;
    }

    public void DeleteAppRequest()
    {
        // _deletingData acts as an in-progress guard: only one Graph delete is outstanding. It
        // stays set until DeletedAppRequest clears it.
        if (_deletingData != null)
        {
            return;
        }
        _deletingData = GetCompletedRequest();
        if (_deletingData == null)
        {
            return;
        }
        // Rebuilds the full Graph request id, for example RequestId "123" and ToId "456" give
        // "123_456".
        string deleteRequestId = string.Format("{0}_{1}", _deletingData.RequestId, _deletingData.ToId);
        FBGraph.DeleteAppRequest(deleteRequestId);
    }

    /// <summary>
    /// Removes the deleted entry before starting the next delete, so GetCompletedRequest cannot
    /// return it again. The chain repeats until no completed request is left.
    /// </summary>
    public void DeletedAppRequest()
    {
        if (_deletingData != null)
        {
            _receiveDatas.Remove(_deletingData.RequestId);
            _deletingData = null;
        }
        DeleteAppRequest();
    }
    #endregion

    #region facebook朋友

    public FacebookFriendData GetFriendData(string facebookId)
    {
        return _myFriends.objectValue(facebookId, null);
    }

    // 获取未同步的朋友，玩家用这些朋友关系进行局外同步
    public List<string> GetUnSyncFriends(int limit)
    {
        List<string> list = new List<string>();
        foreach (KeyValuePair<string, FacebookFriendData> item in _myFriends)
        {
            FacebookFriendData data = item.Value;
            if (data.Synced)
            {
                continue;
            }
            list.Add(data.Id);
        }
        if (limit >= list.Count)
        {
            return list;
        }
        return list.GetRange(0, limit);
    }

    // 获取待同步的朋友
    public void SyncFriends()
    {
        List<string> friendIdList = GetUnSyncFriends(SyncFriendLimit);
        Common.Log("friends " + JsonParse.SerializeObject(friendIdList));
        if (friendIdList.Count > 0)
        {
            string friends = JsonParse.SerializeObject(friendIdList);
            facebookFriendsJson = friends;
        }
    }

    /// <summary>
    /// The last batch written by SyncFriends, a JSON array of ids such as ["1","2"].
    /// </summary>
    public string facebookFriendsJson;
    // 同步关系处理
    public void SyncFriendsHandler(string friendList)
    {
        Common.Log("SyncFriendsHandler friendlist "+ friendList);
        Dictionary<string, object> friendDictionary = GetFriends();
        List<object> friendIds = JsonParse.DeserializeObject<List<object>>(friendList);
        if (friendIds != null)
        {
            for (int i = 0; i < friendIds.Count; i++)
            {
                string facebookId =  ObjectConvert.toString(friendIds[i]);
                FacebookFriendData data = GetFriendData(facebookId);
                Common.Log("SyncFriendsHandler friendData "+ data);
                data.Synced = true;
                friendDictionary[data.Id] = data.Data;
            }
        }
        SetUserData("friends", friendDictionary);
    }

    #endregion

    #region 应用App请求
    public void AppRequest(string title, string message, List<string> toList, List<string> excludeIds, string requestType)
    {
        // Only one send can be pending. A call made while _requestingData is set returns silently
        // without raising AppRequestResultEvent.
        if (_requestingData != null)
        {
            //正在push中
            return;
        }
        if (DataHandler<UserDataHandler>.Instance.GameUserData == null)
        {
            Debug.LogWarning("FacebookManager AppRequest 缺少 GameUserData");
            return;
        }
        _requestingData = new FacebookRequestData();
        _requestingData.FromId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.platformId;
        _requestingData.RequestType = requestType;
        _requestingData.toTokens = toList;
        
        // 组成额外数据，注意：data不能超过256字节
        string data;

        // The payload is {"requestType": ...}, which SetAppRequests reads back on the receiving
        // side.
        Dictionary<string, object> dataDic = new Dictionary<string, object>();
        dataDic.Add("requestType", requestType);
        data = JsonParse.SerializeObject(dataDic);

        FB.AppRequest(message, toList, data: data, excludeIds: excludeIds, title: title, callback: AppRequestCallback);
    }

    /// <summary>
    /// There are four outcomes: error, cancelled, sent, or an unrecognized result. Every path
    /// except "sent with an id" clears the pending request, and error, cancel and unrecognized also
    /// raise the event with null. When the request was sent but RequestID is null, the pending
    /// request is cleared without any event.
    /// </summary>
    private void AppRequestCallback(IAppRequestResult result)
    {
        Debug.Log("AppRequestCallback");

        if (result.Error != null)
        {
            Debug.LogWarning(result.Error);
            _requestingData = null;
            if (AppRequestResultEvent != null)
            {
                AppRequestResultEvent(null);
            }
            return;
        }
        Debug.Log(result.RawResult);
        // check for "cancelled" response
        object obj;
        if (result.ResultDictionary.TryGetValue("cancelled", out obj))
        {
            Debug.Log("Request cancelled");
            _requestingData = null;
            if (AppRequestResultEvent != null)
            {
                AppRequestResultEvent(null);
            }
        }
        // No "cancelled" response, implies the message was sent
        else if (result.ResultDictionary.TryGetValue("request", out obj))
        {
            Debug.Log("Request sent");
            //requestid ->个人请求id(用户请求的ID)
            //request->相同信息集合Id (所有用户 相同)
            if (result.RequestID != null)
            {
                FacebookRequestData requestData = _requestingData;
                requestData.RequestTime = NTPManger.Instance.time;
                requestData.RequestId = result.RequestID;
                // All recipients are joined into one ToId string, which is sent as-is to the
                // server in AddRequest.
                requestData.ToId = result.To.ToCommaSeparateList();
                _requestDatas.Add(requestData.RequestId, requestData);

                // Marks every token sent to as Invited, so those friends drop out of
                // GetInvitableFriends and the search results.
                foreach (string token in requestData.toTokens)
                {
                    FacebookInvitableFriendData invitableFriendData = GetInvitableFriendData(token);
                    if (invitableFriendData != null)
                    {
                        invitableFriendData.Invited = true;
                    }
                }

                Dictionary<string, object> requests = GetRequests();
                // Writes the record into the persisted "requests" dictionary under its id before
                // saving, so OnLoadUserData can restore it.
                requests[requestData.RequestId] = requestData.Data;
                _requestingData = null;
                SaveUserData();
                if (AppRequestResultEvent != null)
                {
                    AppRequestResultEvent(requestData);
                }

                // Starts the server sync chain, which picks the first unsynced request, not
                // necessarily this one.
                SyncRequest();
            }
            _requestingData = null;
        }
        else
        {
            _requestingData = null;
            if (AppRequestResultEvent != null)
            {
                AppRequestResultEvent(null);
            }
        }

    }
    #endregion

    #region 同步请求

    //获取未同步的请求数据
    public FacebookRequestData GetUnSyncRequestData()
    {
        FacebookRequestData data = null;
        foreach (KeyValuePair<string, FacebookRequestData> item in _requestDatas)
        {
            FacebookRequestData value = item.Value;
            if (!value.Synced)
            {
                data = value;
                break;
            }
        }
        return data;
    }

    private FacebookRequestData GetRequestData(string requestId)
    {
        return _requestDatas.objectValue(requestId, null);
    }

    // 将请求同步到服务器
    private void SyncRequest()
    {
        FacebookRequestData data = GetUnSyncRequestData();
        if (data == null)
        {
            return;
        }
        AddRequest(data);
    }

    private void AddRequest(FacebookRequestData requestData)
    {
        GameHTTP.WebSocketRequest request = GameHTTP.WebSocketRequest.CreateRequest("friend", "addRequest", AddRequestHandler);
        request.IndicatorType = GameHTTP.ActivityIndicatorType.None;
        request.SetParams("platform", UserBaseDataHandler.FacebookIdKey);
        request.SetParams("requestId", requestData.RequestId);
        request.SetParams("requestType", requestData.RequestType);
        request.SetParams("fromId", requestData.FromId);
        request.SetParams("toId", requestData.ToId);
        // The send time taken from NTPManger in AppRequestCallback, or the value restored by
        // Reload.
        request.SetParams("addRequestTime", requestData.RequestTime);
        request.RequestStart();
    }

    /// <summary>
    /// On success it marks the request synced both in memory and in the persisted "requests" entry,
    /// saves, and continues the chain. The persisted entry must exist, and AppRequestCallback and
    /// OnLoadUserData both keep the two stores aligned.
    /// </summary>
    void AddRequestHandler(GameHTTP.HTTPRequest request, GameHTTP.HTTPMessage response)
    {
        if (response.ErrorCode == GameHTTP.ErrorType.None)
        {
            string requestId = request.Params.stringValue("requestId");
            FacebookRequestData data = GetRequestData(requestId);
            data.Synced = true;
            Dictionary<string, object> requests = GetRequests();
            Dictionary<string, object> requestDetail = requests.dictionaryValue(requestId);
            requestDetail["synced"] = true;
            SaveUserData();
            SyncRequest();
        }
    }
    #endregion

    /// <summary>
    /// Passed to every FacebookLogin call. It is reset to false by OnInit and
    /// ClearFacebookUserData, and set by Login.
    /// </summary>
    private bool _isFacebookShareLogin;
}

/// <summary>
/// Holds one request. Data and Reload round-trip only the id, type, time, sender, recipient and
/// Synced; Completed and toTokens are never persisted.
/// </summary>
public class FacebookRequestData
{
    private string _requestId;
    private string _fromId;
    private string _requestType;
    private int _requestTime;
    private string _toId;

    /// <summary>
    /// The invitable-friend tokens passed to FB.AppRequest, used after sending to mark those
    /// friends as Invited.
    /// </summary>
    public List<string> toTokens;


    private bool _synced;
    private bool _completed;

    public string RequestId
    {
        get { return _requestId; }
        set { _requestId = value; }
    }
    public string FromId
    {
        get { return _fromId; }
        set { _fromId = value; }
    }
    public string RequestType
    {
        get { return _requestType; }
        set { _requestType = value; }
    }
    public int RequestTime
    {
        get { return _requestTime; }
        set { _requestTime = value; }
    }
    public string ToId
    {
        get { return _toId; }
        set { _toId = value; }
    }
    public bool Synced
    {
        get { return _synced; }
        set { _synced = value; }
    }
    public bool Completed
    {
        get { return _completed; }
        set { _completed = value; }
    }

    /// <summary>
    /// Builds a new dictionary on each call. Null strings are left out, while requestTime and
    /// synced are always written, with 0 and false as their defaults.
    /// </summary>
    public Dictionary<string, object> Data
    {
        get
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            if (_requestId != null)
            {
                data["requestId"] = _requestId;
            }
            if (_requestType != null)
            {
                data["requestType"] = _requestType;
            }
            data["requestTime"] = _requestTime;
            if (_fromId != null)
            {
                data["fromId"] = _fromId;
            }
            if (_toId != null)
            {
                data["toId"] = _toId;
            }
            data["synced"] = _synced;
            return data;
        }
    }

    /// <summary>
    /// Reads the keys written by Data. Completed keeps its current value and toTokens is not
    /// restored.
    /// </summary>
    public void Reload(Dictionary<string, object> data)
    {
        _requestId = data.stringValue("requestId");
        _requestType = data.stringValue("requestType");
        _requestTime = data.intValue("requestTime");
        _fromId = data.stringValue("fromId");
        _toId = data.stringValue("toId");
        _synced = data.boolValue("synced");
    }
}
