/*
 * Runs a step machine that refreshes the bound user's avatar, and tracks every avatar texture
 * request it creates. Turning UpdateUserAvatar on registers a timer whose callback handles one
 * check step per run, while assigning a Do or load step to Step performs that step's action inside
 * the setter. Platform and web completion callbacks come back through CheckComplete, which moves a
 * finished Do step on to the next check. The load step retries the picture a few times, and the
 * complete step stops the timer and posts a notification. Created textures stay in
 * _userAvatarDatas until they are removed by token or by CleanCacheData.
 */
using System;
using System.IO;
using GameSDK;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using GameCache;
using GameLib.NotificationCenter;

/// <summary>
/// 用户头像数据处理器
/// </summary>
public class UserAvatarDataHander : ConfigHandler<UserAvatarDataHander>
{

    public UserAvatarDataHander() { }

    /// <summary>
    /// Avatar id for showing the linked platform picture. Register gives it to bound accounts, and
    /// the refresh switches any other avatar to it. It is parsed to the int 0 when saved.
    /// </summary>
    public const string PlatformAvatarId = "0";

    /// <summary>
    /// True while a refresh is running; the timer callback and CheckComplete do nothing while it is
    /// false.
    /// </summary>
    bool _updateUserAvatar;

    //下载用户头像步骤
    UpdateUserAvatarStep _step;

    /// <summary>
    /// Compared against _currentCount after a failed load; the picture is loaded again only while
    /// the count is below this value.
    /// </summary>
    int _retryCount = 3;
    //当前次数
    int _currentCount = 0;

    /// <summary>
    /// Every UserAvatarData created through the Add methods. It is created in OnInit, so those
    /// methods need OnInit to have run first.
    /// </summary>
    List<UserAvatarData> _userAvatarDatas;

    public bool UpdateUserAvatar
    {
        get
        {
            return _updateUserAvatar;
        }
        set
        {
            // Assigning the value it already has is ignored, so starting again during a refresh
            // neither adds a second timer registration nor restarts the steps.
            if(_updateUserAvatar == value)
            {
				return;
			}

            _updateUserAvatar = value;

            if (_updateUserAvatar)
            {
                // Registers the status callback before the first step is set; RemoveTimer
                // unregisters the same method.
                SingletonData<TimerManager>.Instance.Add(1, -1, UpdateUserAvatarStatus);
                Step = UpdateUserAvatarStep.CheckPlatformUserPictureStep;
                // Runs the first check right away instead of waiting for the first timer callback.
                UpdateUserAvatarStatus();
            }
            else
            {
                // Stopping removes the timer and parks the machine on None, so late callbacks find
                // neither an active flag nor a matching step.
                RemoveTimer();
                Step = UpdateUserAvatarStep.None;
            }
        }
    }

    private UpdateUserAvatarStep Step { 
        get
        {
            return _step;
        } 
        set {
            // Only a real change runs a step's action. This is why the load retry alternates
            // between two step values instead of assigning the same one again.
            if (_step == value)
            {
                return;
            }

            _step = value;

            var userBaseDataHandler = DataHandler<UserBaseDataHandler>.Instance;
            GameBaseUserData gameBaseUserData = userBaseDataHandler.GetCacheData();

            // Do and load steps act here as soon as they are assigned; check steps have no branch
            // here and wait for UpdateUserAvatarStatus.
            if (_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
            {
                //由于目前只做了facebook头像功能 所以其他平台直接结束
                if(gameBaseUserData.platformIdKey == UserBaseDataHandler.FacebookIdKey)
				{
                    // The result comes back through PlatformGetUserPicture, which acts only while
                    // this step is still current.
                    DataHandler<FacebookManager>.Instance.GetUserPicture(gameBaseUserData.platformIdKey, gameBaseUserData.platformId);
				}
                else
                {
                    // Any platform key other than Facebook's ends the refresh here.
                    UpdateUserAvatar = false;
                }
            }
            else if(_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
			{
                // Reporting success here hands control through CheckComplete to
                // CheckCanUpdateAvatarStep, which the next timer callback evaluates. This nested
                // Step assignment works because _step was already updated above.
                WebUploadAvatarComplete(true);
			}
            else if(_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
			{
                // Saves avatar 0 (PlatformAvatarId parsed) on the base user record, then reports
                // success so that CheckComplete moves on to LoadUserPictureStep.
                DataHandler<UserBaseDataHandler>.Instance.UpdateAvatar(int.Parse(PlatformAvatarId));
                WebUpdateAvatarComplete(true);
            }
            else if(_step == UpdateUserAvatarStep.LoadUserPictureStep || _step == UpdateUserAvatarStep.RetryLoadUserPictureStep)
            {
                // The attempt is counted before loading, so the retry check in the callback
                // includes it.
                _currentCount = _currentCount + 1;

                Common.Log("UpdateUserAvatarStatus 重新加载头像");

                //加载图片
                string userId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
                string avatarId = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.avatar;

                //设置头像
                UserAvatarData userAvatarData = LoadUserAvatarTexture(userId, avatarId);
                // Each attempt creates a new UserAvatarData through LoadUserAvatarTexture, and
                // that entry is added to _userAvatarDatas.
                userAvatarData.AutoDelete = true;

                userAvatarData.DoLoadAvatarTexture((results) =>
                {
                    // A missing "texture" entry, or a value that is not a Texture2D, counts as a
                    // failed load.
                    Texture2D texture2D = DictionaryConvert.objectValue(results, "texture", null) as Texture2D;

                    if (texture2D != null)
                    {
                        Step = UpdateUserAvatarStep.HanderCompleteStep;
                    }
                    else if (_currentCount < _retryCount)
                    {
                        // Flips between the two load steps so the setter sees a change and loads
                        // again. With the count starting at 0: attempt 1 fails (1 < 3) and goes to
                        // Retry, attempt 2 fails (2 < 3) and goes back to Load, and attempt 3
                        // fails (3 is not below 3) and completes.
                        Step = _step == UpdateUserAvatarStep.LoadUserPictureStep ? UpdateUserAvatarStep.RetryLoadUserPictureStep : UpdateUserAvatarStep.LoadUserPictureStep;
                    }
                    else
                    {
                        // Out of attempts, the refresh completes the same way as on success, so
                        // the notification is posted either way.
                        Step = UpdateUserAvatarStep.HanderCompleteStep;
                    }
                });
            }
            else if(_step == UpdateUserAvatarStep.HanderCompleteStep)
			{
                //完成步骤
                UpdateUserAvatar = false;
                // Posted after the flag is cleared, the timer is removed and the step is reset to
                // None.
                NotificationCenter.Default.Post(UserAvatarNotification.UpdateAvatarCompleteNotification);
            }
        }
    }

	~UserAvatarDataHander()
	{
        // Unregisters the timer callback when the object is finalized.
        RemoveTimer();
    }

	protected override void OnInit()
    {
        // The flag assignment has an effect only if a refresh was running; the texture list is
        // created after the state is reset.
        UpdateUserAvatar = false;
        Step = UpdateUserAvatarStep.None;
        _userAvatarDatas = new List<UserAvatarData>();
    }

    protected override void OnLoadConfig(TextAsset textAsset)
    {
        base.OnLoadConfig(textAsset);
    }

	/// <summary>
	/// 平台获取用户头像完成
	/// </summary>
	/// <param name="isComplete"></param>
    public void PlatformGetUserPicture(bool isComplete)
    {
        //如果是下载头像步骤
        if(_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
		{
            // Reached only while the download step is current; a result that arrives after the
            // machine has moved on is ignored. A failure ends the whole refresh.
            if (isComplete)
            {
                CheckComplete();
			}
			else
			{
                UpdateUserAvatar = false;
			}
        }
    }

	/// <summary>
	/// 上传头像
	/// </summary>
	/// <param name="isComplete"></param>
    public void WebUploadAvatarComplete(bool isComplete)
    {
        // The Step setter calls this with true; a false result ends the refresh.
        if(_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
        {
            if (isComplete)
            {
                CheckComplete();
            }
            else
            {
                UpdateUserAvatar = false;
            }
        }
    }

	/// <summary>
	/// 更新头像
	/// </summary>
	/// <param name="isComplete"></param>
    public void WebUpdateAvatarComplete(bool isComplete)
    {
        // Ignored unless the avatar update step is current; in the else branch isComplete is
        // false, so the refresh stops.
        if(_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
		{
            if (isComplete)
            {
                CheckComplete();
            }
            else
            {
                UpdateUserAvatar = isComplete;
            }

        }
    }

    //检测完成
    public void CheckComplete()
    {
        //如果没完成
        if(!UpdateUserAvatar)
        {
            return;
        }

        // Advances only from the three Do steps that wait on a result; from any other step the
        // call does nothing.
        if(_step == UpdateUserAvatarStep.DoPlatformDownUserPictureStep)
        {
            Step = UpdateUserAvatarStep.CheckUserPictureUploadStep;
        }
        else if(_step == UpdateUserAvatarStep.DoUserPictureUploadStep)
        {
            Step = UpdateUserAvatarStep.CheckCanUpdateAvatarStep;
        }
        else if(_step == UpdateUserAvatarStep.DoUpdateAvatarStep)
        {
            Step = UpdateUserAvatarStep.LoadUserPictureStep;
        }
    }

    public void CleanCacheData()
    {
        // Releases each tracked texture and then forgets every entry; a running refresh keeps
        // going.
        foreach(var data in _userAvatarDatas)
        {
            data.RemoveAvatarTexture();
        }

        _userAvatarDatas.Clear();
    }

    private void RemoveTimer()
    {
        SingletonData<TimerManager>.Instance.Remove(UpdateUserAvatarStatus);
    }

    /// <summary>
    /// Timer callback. Each run checks that the user still has an id and a binding, then handles
    /// the current check step and assigns the next one. When a run finds a Do or load step current,
    /// it does only the checks.
    /// </summary>
    private void UpdateUserAvatarStatus(object param = null)
    {
		if (!UpdateUserAvatar)
		{
            return;
		}

        var userBaseDataHandler = DataHandler<UserBaseDataHandler>.Instance;
        // Re-read on every run, so a record that loses its id or binding stops the refresh even
        // partway through.
        GameBaseUserData gameBaseUserData = userBaseDataHandler.GetCacheData();

        //如果没有用户id
        if (String.IsNullOrEmpty(gameBaseUserData.userId))
        {
            Common.Log("UpdateUserAvatarStatus 没有用户id");
            UpdateUserAvatar = false;
            return;
        }

		//如果没有绑定
		if(!gameBaseUserData.LoginedBindPlatform)
		{
            Common.Log("UpdateUserAvatarStatus 没有绑定");
            UpdateUserAvatar = false;
            return;
		}

        Common.Log("UpdateUserAvatarStatus this.Step " + Step);

        //如果是第一步
        if (Step == UpdateUserAvatarStep.CheckPlatformUserPictureStep)
        {
            //判断社交网站更换头像
            //获取图片path
            string path = Global.Instance.GetPlatformAvatarPath(gameBaseUserData.platformIdKey, gameBaseUserData.platformId);

            Common.Log("UpdateUserAvatarStatus 社交头像路径 " + path);

            // A null Texture on the cache object for the platform path means the picture is not
            // yet loaded, so the download step comes first.
            AvatarTextureCacheObject avatarTextureCacheObject = CacheManager.AddAvatarTexture(path);

            //如果没找到 重新拉取
            if (avatarTextureCacheObject.Texture == null)
            {
                Common.Log("UpdateUserAvatarStatus 第三方没加载缓存， 正在加载第三方缓存");
                Step = UpdateUserAvatarStep.DoPlatformDownUserPictureStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.CheckUserPictureUploadStep;
            }
        }

        else if (Step == UpdateUserAvatarStep.CheckUserPictureUploadStep)
        {
            //是否需要上传头像
            bool isNeedUpload = false;

            //如果是Facebook
            if (gameBaseUserData.platformIdKey == UserBaseDataHandler.FacebookIdKey)
            {
                //这个可以做一些设置检测
                isNeedUpload = DataHandler<FacebookManager>.Instance.IsNeedUploadUserPicture();
            }
            //如果不需要上传 则检测本地是否有头像缓存
            if (!isNeedUpload)
            {
                // When the key is not Facebook's, or the Facebook check returns false, a missing
                // local avatar for this user still forces the upload step.
                bool result = Global.Instance.CheckUserAvatarExists(gameBaseUserData.userId.toString());
                if (!result)
                {
                    isNeedUpload = true;
                    Common.Log("UpdateUserAvatarStatus 本地头像不存在");
                }
            }

            //上传图片
            if (isNeedUpload)
            {
                Common.Log("UpdateUserAvatarStatus 上传头像");
                Step = UpdateUserAvatarStep.DoUserPictureUploadStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.CheckCanUpdateAvatarStep;
            }
        }

        else if (Step == UpdateUserAvatarStep.CheckCanUpdateAvatarStep)
        {
            //检测是否需要更新用户头像
            string avatar = DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.avatar;

            Common.Log("UpdateUserAvatarStatus 当前头像是 " + avatar);

            //如果不是第三方头像 则修改头像为第三方头像
            if (avatar != PlatformAvatarId)
            {
                // Any avatar id other than PlatformAvatarId is switched to it before the picture
                // is loaded.
                Common.Log("UpdateUserAvatarStatus 头像修改为第三方头像");
                Step = UpdateUserAvatarStep.DoUpdateAvatarStep;
            }
            else
            {
                Step = UpdateUserAvatarStep.LoadUserPictureStep;
            }
        }
    }

    #region API
    public UserAvatarData LoadUserAvatarTexture(GLoader icon, string userId, string avatarId)
    {
        // Every avatar id except PlatformAvatarId returns null, so callers must handle a null
        // result.
        if(avatarId == PlatformAvatarId)
        {
            return LoadUserAvatarTexture(userId, avatarId);
        }
        else
        {
            return null;
        }
    }

    public UserAvatarData LoadUserAvatarTexture(string userId, string avatarId)
    {
		string path = Global.Instance.GetUserAvatarPath(userId);

        #region 用户头像
        string url = String.Empty;
		// If the saved file exists, the texture loads from a file URL without saving the file
		// again. Otherwise it comes from the server URL with cache and file saving both requested.
		if (!File.Exists(path))
		{
            Common.Log("本地没有图片 网上拉取 url " + url);

            url = Global.Instance.GetUserAvatarServerPath(userId);
            return AddUserAvatarTexture(userId, avatarId, url, true, true);
        }
		else
		{
            Common.Log("本地有图片 读取本地图片");
            url = string.Format("file://{0}", path);
            return AddUserAvatarTexture(userId, avatarId, url, true, false);
        }
        #endregion
    }

    public UserAvatarData LoadPlatformAvatarTexture(string platformKey, string platformId, string url)
    {
        return AddPlatformAvatarTexture(platformKey, platformId, url, true, true);
    }

    public UserAvatarData LoadPlatformAvatarTexture(string platformKey, string platformId)
    {
        // The local platform avatar path itself is used as the load URL, with cache and file
        // saving requested.
        string path = Global.Instance.GetPlatformAvatarPath(platformKey, platformId);

        return LoadPlatformAvatarTexture(platformKey, platformId, path);
    }

    public UserAvatarData AddUserAvatarTexture(string userId, string avatarId, string url, bool saveCache = false, bool saveFile = false)
    {
        // Each call creates and tracks a new entry even when one with the same ids is already
        // tracked; only the Remove methods and CleanCacheData drop entries.
        UserAvatarData userAvatarData = new UserAvatarData();
        userAvatarData.AddUserAvatarTexture(userId, avatarId, url, saveCache, saveFile);

        _userAvatarDatas.Add(userAvatarData);

        return userAvatarData;
    }

    public UserAvatarData AddPlatformAvatarTexture(string platformKey, string platformId, string url, bool saveCache = false, bool saveFile = false)
    {
        UserAvatarData userAvatarData = new UserAvatarData();
        userAvatarData.AddPlatformAvatarTexture(platformKey, platformId, url, saveCache, saveFile);

        _userAvatarDatas.Add(userAvatarData);

        return userAvatarData;
    }

    public void RemoveUserAvatarTexture(string userId, string avatarId)
    {
        // The token is the two ids joined with no separator; for example, user "abc" with avatar
        // "0" gives "abc0". Every tracked entry whose Token equals it is removed.
        string token = string.Format("{0}{1}", userId, avatarId);

        //移除掉
        List<UserAvatarData> userAvatarDatas = _userAvatarDatas.FindAll(x => x.Token == token);
        if (userAvatarDatas != null)
        {
            // FindAll returns a separate list, so removing from _userAvatarDatas inside this loop
            // does not disturb the enumeration.
            foreach (var obj in userAvatarDatas)
            {
                RemoveAvatarTextureCallBack(obj);
            }
        }
    }

    public void RemovePlatformAvatarTexture(string platformKey, string platformId)
    {
        // Same token scheme as RemoveUserAvatarTexture, built from the platform key and the
        // platform id.
        string token = string.Format("{0}{1}", platformKey, platformId);

        //移除掉
        List<UserAvatarData> userAvatarDatas = _userAvatarDatas.FindAll(x => x.Token == token);
        if (userAvatarDatas != null)
        {
            foreach(var obj in userAvatarDatas)
            {
                RemoveAvatarTextureCallBack(obj);
            }
        }
    }

    public void RemoveAvatarTextureCallBack(UserAvatarData data)
    {
        // Releases the entry's texture and stops tracking it; usable directly with an entry
        // returned by a Load or Add call.
        data.RemoveAvatarTexture();
        _userAvatarDatas.Remove(data);
    }
    #endregion
}
