/*
 * Keeps the user's base record as the raw _userData dictionary and as a GameBaseUserData object,
 * and runs the login, registration and Facebook binding flows on it. LoginStart reloads stored
 * data and then either registers a new account, when no user id exists, or goes straight to
 * LoginEnd. FacebookLogin, Register and UpdateAvatar write fields into _userData, reload the
 * object from it and save. SaveCacheData copies the object back into the dictionary. LoginEnd and
 * FacebookLogin both start the avatar refresh in UserAvatarDataHander before raising their events.
 */
using System.Collections.Generic;
using GameStores;
using GameSDK;
using GamePurchasing;

/// <summary>
/// 用户基础信息数据处理 - 分离版 分离数据与处理
/// </summary>
public sealed class UserBaseDataHandler : DataHandler<UserBaseDataHandler> {

    #region Data
    //用户基础数据
    GameBaseUserData _gameBaseUserData;

    //是否空数据
    bool _isNullData = true;

    //是否完成登录
    bool _finishLogin;


    /// <summary>
    /// Set by FacebookLogin from the platform user data. Register copies the key and id into a new
    /// account and uses them to pick the user name and avatar.
    /// </summary>
    public string LoginPlatformId;
    //登录的第三方平台key
    public string LoginPlatformKey;
    //登录的第三方平台用户名
    public string LoginPlatformUserName;
    #endregion

    #region Handle
    public event OnLoginEnd LoginEndEvent;

    //定义出错回调
    public event OnFacebookLoginFail FacebookLoginFailEvent;
    //定义回调
    public event OnFacebookLoginEnd FacebookLoginEndEvent;
    #endregion

    #region API
    public GameBaseUserData GameBaseUserData {
        get 
        {
            return _gameBaseUserData;
        }
    }

    //是否空数据
    public bool IsNullData
    {
        get
        {
            return _isNullData;
        }
    }

    //是否完成登录
    public bool FinishLogin
    {
        get
        {
            return _finishLogin;
        }
    }
    #endregion

    protected override void OnInit()
    {
        _tableName = "userBase";
    }
    protected override void OnLoadUserData()
    {
        //数据变更
        base.OnLoadUserData();

        // A new object is created on each load, so references taken earlier from GameBaseUserData
        // or GetCacheData keep the old data.
        _gameBaseUserData = new GameBaseUserData();
        _gameBaseUserData.ReloadData(_userData);

        // An empty user id marks the stored record as absent, and LoginStart then registers a new
        // account.
        if(string.IsNullOrEmpty(_gameBaseUserData.userId))
        {
            _isNullData = true;
        }
        else
        {
            _isNullData = false;
        }
    }

    #region API
    //检测facebook绑定
    public bool CheckFacebookBindSocial()
    {
        // Reads the raw dictionary, so any non-empty platformId counts as bound, whatever
        // platformIdKey holds.
        return !string.IsNullOrEmpty(DictionaryConvert.stringValue(_userData, "platformId", null));
    }


    public override void CleanCacheData()
    {
    }

    public override void RemoveDelegate()
    {
        // Drops every subscriber of the three events.
        LoginEndEvent = null;
        FacebookLoginFailEvent = null;
        FacebookLoginEndEvent = null;
    }
    public GameBaseUserData GetCacheData()
    {
        return _gameBaseUserData;
    }

    public override void SaveCacheData()
    {
        //更新数据
        _userData = _gameBaseUserData.toDictionary();
        // The object is serialized back first, so the changes made to it are what gets saved.
        base.SaveCacheData();
    }

    //[事件] 用户通过第三方登录是否注册
    public void FacebookLogin(bool shareLogin, Dictionary<string, object> userData = null)
    {
        // A null user data means the platform login produced nothing; only the fail event is
        // raised and nothing is stored.
        if (userData == null)
        {
            if (FacebookLoginFailEvent != null)
            {
                FacebookLoginFailEvent();
            }

            return;
        }

        string platformId = DictionaryConvert.stringValue(userData, "id", null);

        LoginPlatformId =  platformId;
        LoginPlatformKey = FacebookIdKey;
        LoginPlatformUserName = DictionaryConvert.stringValue(userData, "name", null);
        if(!CommonConfig.IsProduction())
        {
            Common.Log("FacebookLogin userInfo " + JsonParse.SerializeObject(userData));
        }

		//临时设置绑定平台数据
		_userData["platformIdKey"] = LoginPlatformKey;
		_userData["platformId"] = LoginPlatformId;
		_userData["userName"] = LoginPlatformUserName;
		// The object is reloaded after the dictionary is written, so both views agree before the
		// save.
		_gameBaseUserData.ReloadData(_userData);

		SaveUserData();

        //加载本地头像
        LoadLocalAvatar();

        //设置附加信息
        DataHandler<FacebookAdditionDataHandler>.Instance.UpdateAddition();
	
        if (FacebookLoginEndEvent != null)
        {
            FacebookLoginEndEvent();
        }
    }

    //开始登陆 注册账户 的操作
    public void LoginStart()
    {
        //从本地库加载数据
        ReloadUserData();

        //如果是空数据
        if (_isNullData)
        {
            // Register wipes and reloads the game data before it creates the account.
            Register();
        }
        else
        {
            LoginEnd();
        }
    }

    //注册账户
    public void Register(string userName = null)
    {
        //drop掉游戏数据库
        ConfigHandler<ModuleManager>.Instance.DropDB();

        //重载数据表
        ConfigHandler<ModuleManager>.Instance.ReloadGameData();

        //如果用户名不存在 则使用第三方平台用户名
        if (string.IsNullOrEmpty(userName))
        {
            // The user name falls back from the argument to the platform user name, then to a
            // localized default.
            userName = LoginPlatformUserName;
        }

        //如果用户名不存在 则使用游客标签
        if (string.IsNullOrEmpty(userName))
        {
            userName = Common.LocalizedStringForKey("Gourmet");
        }

        //根据国家编号获取国家
        List<object> regionArray = JsonParse.DeserializeObject<List<object>>(CommonConfig.MobileRegionJson);
        // The country is the first entry of the mobile region list, or "none" when that lookup
        // gives null.
        var country = ListConvert.stringValue(regionArray, 0);
        if (country == null)
        {
            country = "none";
        }

        //设置头像
        string avatar = UserAvatarDataHander.PlatformAvatarId;

        //如果是非绑定  则设置为头像ID
        if (LoginPlatformId == null)
        {
            // Accounts without a platform id get preset avatar "1". Bound accounts keep
            // PlatformAvatarId, so the avatar refresh shows the platform picture.
            avatar = "1";
        }

        Dictionary<string, object> registerData = new Dictionary<string, object>()
        {
            {"userId", GenerateUserId()},
            {"userName", userName},
            {"country", country},
            {"avatar", avatar},
            {"level", 1},
            {"env", ClientEnv.production.ToString()}
        };

        // Platform fields are added only when LoginPlatformKey is set, which FacebookLogin does.
        if (LoginPlatformKey != null)
        {
            registerData.Add("platformIdKey", LoginPlatformKey);
            registerData.Add("platformId", LoginPlatformId);
        }

        if(!CommonConfig.IsProduction())
        {
            Common.Log("Register registerData " + JsonParse.SerializeObject(registerData));
        }

        //收集所有项目 设置到userData中
        _userData.addEntriesFromDictionary(registerData);

        //重载数据
        _gameBaseUserData.ReloadData(_userData);

        //保存用户基础数据
        SaveUserData();

        //登录结束
        LoginEnd();
    }

    //登录结束
    public void LoginEnd()
    {
        //设置无空数据
        _isNullData = false;

        // Both flags are set before the avatar refresh and the events, so handlers see a finished
        // login.
        _finishLogin = true;

        SingletonData<IAPManager>.Instance.SetApplicationUserName(this.GameBaseUserData.userId);

        //加载本地头像
        LoadLocalAvatar();

        //如果绑定了facebook , 而且登录
        if (CheckFacebookBindSocial() && FacebookManager.IsLoggedIn)
        {
            // Runs the Facebook login again when the record is bound and FacebookManager reports a
            // logged-in state.
            DataHandler<FacebookManager>.Instance.Login(false);
        }

        //追踪retention
        GameSDK.ChannelManager.Instance.TrackingRetentionEvent(this.GameBaseUserData.userId);

        //回调
        if (LoginEndEvent != null)
        {
            LoginEndEvent();
        }
    }
    #endregion

    #region Help
    //生成用户编号
    string GenerateUserId()
    {
        //生成唯一标识 作为userId
        string userId = ModuleManager.GenerateGlobalUniqueIdentifier();

        // The unique identifier goes through the MD5 helper, and that result becomes the stored
        // user id.
        return StringConvert.MD5(userId);
    }

    //更新头像
    public void UpdateAvatar(int avatarId)
    {
        //保存状态
        _userData["avatar"] = avatarId;
        // The raw dictionary is written first, then the object is reloaded, so both agree before
        // saving.
        _gameBaseUserData.ReloadData(_userData);
        SaveUserData();
    }

    /// <summary>
    /// 加载本地头像
    /// </summary>
    public void LoadLocalAvatar()
    {
        //更新头像标志
        ConfigHandler<UserAvatarDataHander>.Instance.UpdateUserAvatar = true;
    }
    #endregion

    #region Const
    /// <summary>
    /// Value kept in platformIdKey for Facebook accounts. UserAvatarDataHander compares against it
    /// to decide whether to download the platform picture and whether to ask Facebook about
    /// uploading.
    /// </summary>
    public static string FacebookIdKey = "facebookId";
    #endregion
}
