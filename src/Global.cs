/*
 * Keeps a process-wide Global singleton that owns a hidden, persistent GameObject carrying a
 * GlobalController, and uses that controller to route Unity lifecycle callbacks into app-level
 * work. The controller's Awake, Start, Update, pause and focus callbacks each forward to the
 * matching Global method. Global reads the device locale and time zone into CommonConfig, starts
 * SDKs, tracks pause and focus time, handles the back key, and owns the guide layer and
 * network-loading overlay. It also builds avatar cache paths and runs scene loads and asset
 * unloads as coroutines on the controller, which also draws an optional frame-time overlay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using UnityEngine.SceneManagement;
using CommonUI;
using System.IO;
using GuideUI;
using NetworkLoadingUI;
using Stores;

/// <summary>
/// Signatures for the OnPause and OnFocus events; the bool is the state Unity passes to the
/// matching application callback.
/// </summary>
public delegate void OnApplicationPauseDelegate(bool arg1);
public delegate void OnApplicationFocusDelegate(bool arg1);

public class Global
{
	private static object syncRoot = new System.Object();

	/// <summary>
	/// Sorting orders for global layers; CreatNetworkLoadingNode assigns networkLoadingOrder to the
	/// loading overlay.
	/// </summary>
	public const int locusAnimationOrder = 100000;
	public const int networkLoadingOrder = 100001;
	public const int maintenanceOrder = 100002;

    public GameObject gameObject;

    //*************************** 全局 start ***************************//
    public const string AvatarJointKey = "0755TradeAndFight";

	/// <summary>
	/// Design aspect ratio, width over height. Instance compares the real screen ratio against it
	/// to set isIpad.
	/// </summary>
	public float DesignScale = ScreenParams.Width / ScreenParams.Height;

	/// <summary>
	/// One vertical position per event name, written by UpdateShopPosY; writing the same name again
	/// overwrites the earlier value.
	/// </summary>
	public Dictionary<string, float> ShopWindowFoodPosYDic = new Dictionary<string, float>();

	private GlobalController _controller;

	public GlobalSceneType sceneType = GlobalSceneType.None;

	private string _avatarImagePath;

	/// <summary>
	/// Set while a window is closing in response to the back key. CheckQuit ignores further presses
	/// until that window's removal callback clears the flag.
	/// </summary>
	private bool _quitflag = false;

	/// <summary>
	/// Time.realtimeSinceStartup at Awake or at the last gain of focus. On focus loss it is
	/// subtracted from the current time to get the length of the session.
	/// </summary>
	private float lastOpenTime = 0;


    public event OnApplicationPauseDelegate OnPause;
    public event OnApplicationFocusDelegate OnFocus;

	public Vector2 ScreenWH;
    public Vector2 GRootWH;
    public float CurrentScale;
    public float FullScreenSaScale;
    public bool isIPhoneX;
    public bool isIpad;

    private static Global _instance = null;
    public static Global Instance
    {
        get
        {
            lock (syncRoot)
            {
                if (_instance == null)
                {
            // Screen.width and Screen.height become floats in the Vector2, so the ratio is a float
            // division: a 1080 by 1920 screen gives 0.5625. isIpad is true only when this ratio
            // exceeds DesignScale, meaning the screen is relatively wider than the design.
            _instance = new Global();
            _instance.ScreenWH = new Vector2(Screen.width,Screen.height);
            _instance.CurrentScale = _instance.ScreenWH.x / _instance.ScreenWH.y;
            _instance.isIpad = _instance.CurrentScale > _instance.DesignScale;
            _instance.isIPhoneX = Common.CheckIsIPhone10();
            Common.Log("_instance.isIpad " + _instance.isIpad);
            Common.Log("_instance.isIPhoneX " + _instance.isIPhoneX);
        }
            }
			return _instance;
		}
	}

	public Global()
	{
		// Assigned before AddComponent below. Unity runs GlobalController.Awake during
		// AddComponent, and that Awake reads Global.Instance; the lock lets the same thread
		// re-enter, finds _instance set and returns this object instead of building another. At
		// that moment Instance has not yet filled in ScreenWH, CurrentScale, isIpad and isIPhoneX.
		_instance = this;

		gameObject = new GameObject("Global");
		// Hidden in the hierarchy and kept across scene loads, so the controller's callbacks keep
		// running for as long as the app runs.
		gameObject.hideFlags = HideFlags.HideInHierarchy;
		gameObject.SetActive(true);
		UnityEngine.Object.DontDestroyOnLoad(gameObject);

		_controller = gameObject.AddComponent<GlobalController>();
	}

	/// <summary>
	/// The pause state from the previous OnApplicationPause call. It lets a resume that follows a
	/// real pause be told apart from one that does not.
	/// </summary>
	private bool pauseStatus = false;

	public void OnApplicationPause(bool pauseStatus)
	{
		// Event subscribers are told first, before the ad managers and the popup logic run.
		if (this.OnPause != null)
		{
			this.OnPause(pauseStatus);
		}

		Debug.Log(string.Format("OnApplicationPause:this.pauseStatus.{0},pauseStatus.{1}", this.pauseStatus, pauseStatus));

		if (pauseStatus)
		{
			Common.Log("游戏暂停");

			SingletonData<RewardAdsManager>.Instance.onPause();
			SingletonData<IntersAdsManager>.Instance.onPause();
		}
		else
		{
			Common.Log("游戏回复");

			SingletonData<RewardAdsManager>.Instance.onResume();
			SingletonData<IntersAdsManager>.Instance.onResume();

			// Only a change from paused to resumed triggers the popup path. ReloadGame(false)
			// calls TriggerPopupOption rather than reloading the loading scene.
			if (this.pauseStatus)
			{
				ReloadGame(false); //地球仪没用游戏不重启
			}

			GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
		}

		// Stored last, so the check above compares against the previous state rather than the
		// current one.
		this.pauseStatus = pauseStatus;
	}


	public void OnApplicationFocus(bool focusStatus)
	{
		Debug.Log(string.Format("OnApplicationFocus:focusStatus.{0}", focusStatus));
		// Gaining focus updates the offline duration and losing it records the last offline time;
		// both happen before OnFocus subscribers run.
		if (focusStatus)
		{
			DataHandler<EventDataHandler>.Instance.updateOfflineDuration();
		}
		else
		{
			DataHandler<EventDataHandler>.Instance.updateLastOfflineTime();
		}

		if (this.OnFocus != null)
		{
			this.OnFocus(focusStatus);
		}

		if (!focusStatus)
		{
			PlayerPrefsUtils.ForceSave();

			// Session length in real seconds: focus gained at 100 s and lost at 160 s reports 60.
			// Nothing is reported when there is no user data yet or when the difference is not
			// positive.
			float totalOpenAppTime = Time.realtimeSinceStartup - lastOpenTime;
			if (totalOpenAppTime > 0 && DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData != null)
			{
				GameSDK.ChannelManager.Instance.TrackingAliveTime(DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId, totalOpenAppTime);
			}
		}
		else
		{
			lastOpenTime = Time.realtimeSinceStartup;
		}
	}

	// 重启游戏
	public void ReloadGame(bool reload)
	{
		// true reloads the loading scene through PopupManager; false only asks PopupManager to run
		// its popup options.
		if (reload)
		{
			SingletonData<PopupManager>.Instance.ReloadLoadingScene();
		}
		else
		{
			SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
		}
	}


    public void Awake()
	{
		Common.PropertyTestLog("Profile Global Awake ");

		// GRoot's size is captured once here. SetFullScreenSaScale, the guide layer and the
		// loading overlay all size themselves from this cached value, not from a fresh read.
		GRootWH = GRoot.inst.size;
		lastOpenTime = Time.realtimeSinceStartup;
		Screen.orientation = ScreenOrientation.Portrait;

		// This call sets _avatarImagePath, so the avatar path helpers below depend on Awake having
		// run first.
		CreateAvatarDirectory();

		CommonConfig.Device = "ANDROID";

		// Reads the default Java Locale through Unity's Android bridge; the using blocks dispose
		// of the Java object references when done.
		using (var java_util_Locale = new AndroidJavaClass("java.util.Locale"))
		using (var local = java_util_Locale.CallStatic<AndroidJavaObject>("getDefault"))
		{
			// Only a non-empty ISO3 country code is stored, as a one-element JSON list. Otherwise
			// MobileRegionJson keeps whatever value it held before.
			var mRegionCode = local.Call<string>("getISO3Country");
			if (!string.IsNullOrEmpty(mRegionCode))
			{
				List<string> regionList = new List<string>
				{
					mRegionCode
				};
				CommonConfig.MobileRegionJson = JsonParse.SerializeObject(regionList);
			}

			Debug.Log("默认语言代码: " + local.Call<string>("getLanguage"));
			Debug.Log("默认地区代码: " + local.Call<string>("getCountry"));
			Debug.Log("---------------------------------------");
			Debug.Log("默认语言描述: " + local.Call<string>("getDisplayLanguage"));
			Debug.Log("默认地区描述: " + local.Call<string>("getDisplayCountry"));
			Debug.Log("默认语言,地区描述: " + local.Call<string>("getDisplayName"));
			Debug.Log("---------------------------------------");
			Debug.Log("语言环境三字母缩写: " + local.Call<string>("getISO3Language"));
			Debug.Log("国家环境三字母缩写: " + local.Call<string>("getISO3Country"));
			Debug.Log("---------------------------------------");
		}

		using (var timeZoneClass = new AndroidJavaClass("java.util.TimeZone"))
		using (var timeZoneObject = timeZoneClass.CallStatic<AndroidJavaObject>("getDefault"))
		{
		   var timeOffset = timeZoneObject.Call<int>("getRawOffset");
		   Debug.Log("current timeOffset = " + timeOffset);
		   // getRawOffset is in milliseconds and leaves out daylight saving, so dividing by
		   // 3,600,000 gives hours: 28,800,000 becomes 8 and -18,000,000 becomes -5. Fractional
		   // zones stay fractional; 19,800,000 gives 5.5.
		   CommonConfig.TimeZone = timeOffset / (1000f * 60 * 60);
		   var timeZoneID = timeZoneObject.Call<string>("getDisplayName");
		   Debug.Log("current getDisplayName " + timeZoneID);
	   }

	   Common.PropertyTestLog("Profile Global CommonConfig ");
		ConfigHandler<LocalizableDataHandler>.Instance.ReloadFairyLocalizable();

		Common.PropertyTestLog("Profile Global ReloadFairyLocalizable ");

		Debug.LogFormat("time zone:{0}", CommonConfig.TimeZone);

		Common.Log("mobileRegionJson:" + CommonConfig.MobileRegionJson);

		Common.PropertyTestLog("Profile Global FacebookManager InitOrActivate ");
		Common.PropertyTestLog("Profile Global InitializeNativeManifest ");
		// Registered with this object as owner; OnDestroy removes the same registration by name
		// and owner.
		NotificationCenter.Default.Register("NetworkLoading", this,
			(msg) => { this.NetworkLoadingHandler(msg); });
	}

	public void OnDestroy()
	{
	  NotificationCenter.Default.RemoveRegister("NetworkLoading", this);
	}

	public void Start()
	{
		Common.PropertyTestLog("Profile Global Start ");
	   GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
	   Common.PropertyTestLog("Profile Global InitOrActiviteAccountSDK ");
	   this.InitBuglySDK();
	   Common.PropertyTestLog("Profile Global InitBuglySDK ");
	   Common.PropertyTestLog("Profile Global CheckStatisticWithKey ");
	   RewardAdsManager adsManager = SingletonData<RewardAdsManager>.Instance;

	   IntersAdsManager stersAdsManager = SingletonData<IntersAdsManager>.Instance;
	   Debug.Log("adsManager init" + ObjectConvert.toString(adsManager) + ObjectConvert.toString(stersAdsManager));

        SingletonData<NotificationManager>.Instance.Awake();

		Common.PropertyTestLog("Profile Global NotificationManager ");

	}

	public void SetFullScreenSaScale()
	{
		Common.Log("GRoot.inst.width " + GRoot.inst.width);
		Common.Log("GRoot.inst.height " + GRoot.inst.height);
		var width = 1f;
		// Each axis scales up only when GRoot is larger than the design size, and the larger of
		// the two ratios wins. For example, a design of 720 by 1280 and a root of 800 by 1280 give
		// width 1.111 and height 1, so the scale is 1.111. A smaller root leaves the scale at 1.
		if (GRootWH.x > ScreenParams.Width) 
		{
		    width = GRootWH.x/ScreenParams.Width;
			
		}
		var height = 1f;
		if (GRootWH.y > ScreenParams.Height)
		{
			height = GRootWH.y/ScreenParams.Height;
		}
		FullScreenSaScale = Mathf.Max(width, height);
		Common.Log("this.FullScreenSaScale " + FullScreenSaScale);
	}

	private void InitBuglySDK()
	{
		// Debug mode is on in every build that is not production.
		if (CommonConfig.IsProduction())
		{
		   BuglyAgent.ConfigDebugMode(false);
		}
		else
		{
		   BuglyAgent.ConfigDebugMode(true);
		}
		BuglyAgent.ConfigDefault(CommonConfig.GetChannel(), Application.version, null, 0);
		BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
		BuglyAgent.EnableExceptionHandler();
		BuglyAgent.PrintLog(LogSeverity.LogInfo, "Init the bugly sdk");
	}

	/// <summary>
	/// Runs once per frame from GlobalController.Update: preference upkeep first, then guide
	/// status, then the back key check.
	/// </summary>
	public void Update()
	{
		PlayerPrefsUtils.Update ();
		// 更新引导状态
		UpdateGuideStatus();

	   CheckQuit();
	}

	/// <summary>
	/// Reads the active Unity scene's build index, while IsInEduScene reads the sceneType field;
	/// the two can disagree until sceneType is updated.
	/// </summary>
	public bool IsEduScene()
	{
		return SceneManager.GetActiveScene().buildIndex == (int)SceneName.EduScene;
	}

	public bool IsInEduScene()
	{
		return sceneType == GlobalSceneType.SceneTypeEdu;
	}

	// ============= 获取ip信息 start ==================
	public void GetIpInfo()
	{
		// The callback converts the response object to a string and passes it to GetIpInfoHandler
		// when the request finishes.
		GameHTTP.WWWGetJsonTextHelper.LoadJsonText(CommonConfig.GetIPInfoURL, (obj) =>
		{
			string jsonString = ObjectConvert.toString(obj);
			GetIpInfoHandler(jsonString);
		});
	}

	private void GetIpInfoHandler(string jsonString)
	{
		Common.Log("jsonString " + jsonString);
		if (jsonString != null && jsonString != string.Empty)
		{
			Dictionary<string, object> jsonData = JsonParse.DeserializeObject<Dictionary<string, object>>(jsonString);

			if (jsonData == null)
			{
				return;
			}
		}
	}
	// ============= 获取ip信息 end ==================

	// 切换场景
	public void LoadNewScene(SceneName sceneIndex)
	{
		// Does nothing once the Global GameObject or its controller has been destroyed, since
		// Unity's null check then reports them as null.
		if (gameObject != null && _controller != null)
		{
			_controller.LoadNewScene(sceneIndex);
		}
	}

	public void UnloadUnusedAssets(Action callback)
	{
		if (gameObject != null && _controller != null)
		{
			_controller.UnloadUnusedAssets(callback);
		}
	}

	//数据存储
	protected void CreateAvatarDirectory()
	{
		// Lives under persistentDataPath, which survives app restarts. A failure to create the
		// folder is only logged, and later writes into it would fail and be logged by their own
		// catch blocks.
		_avatarImagePath = Application.persistentDataPath + "/ImageCache/";
		if (!Directory.Exists(_avatarImagePath))
		{
			try
			{
			   Directory.CreateDirectory(_avatarImagePath);
			}
			catch (Exception error)
			{
			   Common.Log("创建头像文件夹失败  error " + ObjectConvert.toString(error));
			}
		}
	}

	public string SaveSharePrice(byte[] data, string name)
	{
		// The path is returned whether or not the write succeeded.
		string path = _avatarImagePath + name;
		try
		{
			File.WriteAllBytes(path, data);
		}
		catch (Exception error)
		{
			Common.Log("保存分享图片失败 error " + ObjectConvert.toString(error));
		}

		return path;
	}

	public string GetUserAvatarPath(string userId)
	{
		// The file name is the SHA1 of the user id followed by AvatarJointKey, so a given id
		// always maps to the same file. GetUserAvatarServerPath builds the same name under
		// CommonConfig.AvatarUrl, so the local file and the server file share a name.
		string mConnect = string.Format("{0}{1}", userId, AvatarJointKey);
		string avatarPath = string.Format("{0}{1}.png", _avatarImagePath, StringConvert.SHA1(mConnect));
		return avatarPath;
	}

	public string GetUserAvatarServerPath(string userId)
	{
		string mConnect = string.Format("{0}{1}", userId, Global.AvatarJointKey);
		string avatarUrl = string.Format("{0}{1}.png", CommonConfig.AvatarUrl, StringConvert.SHA1(mConnect));
		return avatarUrl;
	}

	public string GetPlatformAvatarPath(string platformKey, string platformId)
	{
		// Platform avatars hash the platform key, the platform id and the literal "avatar", a
		// different input from the user-id names above.
		string mConnect = string.Format("{0}{1}avatar", platformKey, platformId);
		string avatarPath = string.Format("{0}{1}.png", _avatarImagePath, StringConvert.SHA1(mConnect));
		return avatarPath;
	}

	// 平台头像关联到 userid 的头像上
	public void UpdateAvatarImagePath(string userId, string platformKey, string platformId)
	{
		string platformPath = GetPlatformAvatarPath(platformKey, platformId);
		string path = GetUserAvatarPath(userId);
		// Moves the platform image onto the user's path rather than copying it, so the platform
		// file is gone afterwards. The existing target is deleted first because File.Move throws
		// when the destination already exists.
		if (!File.Exists(platformPath))
		{
			Common.Log("本地没有第3方头像 path " + platformPath);
			return;
		}

		try
		{
			if (File.Exists(path))
			{
				File.Delete(path);
			}
			File.Move(platformPath, path);
		}
		catch (Exception error)
		{
			Common.Log("修改头像路径失败 error " + ObjectConvert.toString(error));
		}
	}

	public void SaveAvatarImagePath(byte[] data, string savePath)
	{
		try
		{
			File.WriteAllBytes(savePath, data);
		}
		catch (Exception error)
		{
			Common.Log("保存头像文件失败 error " + ObjectConvert.toString(error));
		}
	}

	public bool CheckUserAvatarExists(string userId)
	{
		string path = GetUserAvatarPath(userId);
		Common.Log("检查本地是否存在头像 path" + path);
		return File.Exists(path);
	}

	public bool CheckPlatformAvatarExists(string platformKey, string platformId)
	{
        string path = GetPlatformAvatarPath(platformKey, platformId);
		Common.Log("检查本地是否存在社交平台头像 path" + path);
		return File.Exists(path);
	}


	/// <summary>
	/// 修改富文本字体大小
	/// </summary>
	public void ModifiedLabelFontSize(GTextField label, int size)
	{
		// The format is read, changed and assigned back, so the label's textFormat setter receives
		// the new size.
		TextFormat format = label.textFormat;
		format.size = size;
		label.textFormat = format;
	}


	// ESC 退出
	private void CheckQuit()
	{
		// Back key: ignored while a close is already in progress or the loading overlay is
		// visible. Otherwise the top popup is closed if it allows it, and with no popup open an
		// exit confirmation is shown. A top popup that refuses leaves the key with no effect.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			//防止快速连续点击两次或以上反复调出退出弹窗
			if (_quitflag)
			{
				return;
			}

			Common.Log("退出按钮");

			if (_loadingNode != null && _loadingNode.visible)
			{
				return;
            }

            IPopupWindow window = SingletonData<PopupManager>.Instance.GetTopWindow();
            if (window != null)
            {
                if (window.CanQuit())
                {
                    // Cleared only by the removal callback; if the window is never removed from
                    // the stage, later back presses stay ignored.
                    _quitflag = true;
                    window.CloseWindowDoEvent(new OnRemovedFromStageEvent(() =>
                    {
                        _quitflag = false;
                    }));
                }
            }
			else
            {
                // The delegate given to the alert calls Application.Quit when the alert runs it.
                CommonUI.SimpleAlertWindow alert = new SimpleAlertWindow(string.Empty, Common.LocalizedStringForKey(
                    "Do you really want to exit the game?"), delegate()
                {
                    Application.Quit();
                });
                SingletonData<PopupManager>.Instance.ShowWindow(alert);
            }

		}
	}

	#region 引导状态
	private GuideNodeLayer _guideLayer;
	public GuideNodeLayer GuideLayer
	{
		get { return _guideLayer; }
	}

	public GlobalControlType controlType = GlobalControlType.User;

	/// <summary>
	/// With controlType set to Guide, DontTriggerGuide is true but DontTriggerAnimation stays
	/// false. Any other value besides User sets both to true.
	/// </summary>
	public bool DontTriggerGuide //不理引导
	{
		get { return controlType != GlobalControlType.User; }
	}

	public bool DontTriggerAnimation //不给引导做铺垫
	{
		get { return controlType != GlobalControlType.User && controlType != GlobalControlType.Guide; }
	}

	/// <summary>
	/// Creates the layer only once and sizes it from GRootWH; on iPhone X its height drops by the
	/// top and bottom insets and it starts below the top inset. RemoveGuideLayerNode only hides the
	/// node, so a later call reuses it. ResetGuideLayer runs on every call.
	/// </summary>
	public void CreateGuideLayerNode() //只创建一层全局node
	{
		if (!HadGuideLayer())
		{
			_guideLayer = GuideNodeLayer.CreateInstance();
			GRoot.inst.AddChild(_guideLayer);
			_guideLayer.sortingOrder = ScreenParams.GuideLayerSortingOrder;
		    Vector2 size = Instance.GRootWH;
		    if (Instance.isIPhoneX)
		    {
		        _guideLayer.SetSize(size.x, size.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
		        _guideLayer.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
		    }
		    else
		    {
		        _guideLayer.size = size;
            }

            Common.ChangeGraphicsLayer(_guideLayer.displayObject,
				"" + GuideUI.GuideNodeLayer.MaskRenderQueue);
		}
		ResetGuideLayer();
	}

	public void RemoveGuideLayerNode()
	{
		if (HadGuideLayer())
		{
			_guideLayer.visible = false;
		}
	}

	public bool HadGuideLayer()
	{
		return _guideLayer != null;
	}

	/// <summary>
	/// Unlike SetTouchStatus, this method and ResetGuideLayer do not check for a missing layer, so
	/// CreateGuideLayerNode must have run first.
	/// </summary>
	public void HideGesture()
	{
		_guideLayer.guideGesture.HadEffect = false; //隐藏光圈
		_guideLayer.guideGesture.HadGestures = false; //隐藏手势
	}

	public void SetTouchStatus(GuideNodeLayerTouchStatus status)
	{
		if (_guideLayer == null)
		{
			return;
		}
		_guideLayer.TouchStatus = status;
	}

	public void ResetGuideLayer(bool hadBg = false, bool setSize = false)
	{
		_guideLayer.ResetGuideLayer(hadBg, setSize);
	}

	//保证 点击后的改变和抛出事件是同一帧
	public void UpdateGuideStatus()
	{
		DataHandler<GuideDataHandler>.Instance.UpdateGuideStepStatus();
	}
	#endregion


	public void UpdateShopPosY(string eventName,float posy)
	{
		ShopWindowFoodPosYDic[eventName] = posy;
	}

    #region Loading界面
    /// <summary>
    /// _showLoadingCount is the number of show requests minus hide requests. For example, show,
    /// show, hide leaves 1 and keeps the overlay up, and one more hide brings it to 0 and hides it.
    /// </summary>
    NetworkLoadingNode _loadingNode = null;
    int _showLoadingCount = 0;
    public void CreatNetworkLoadingNode()
	{
		// The node is created hidden. Messages that arrive before it exists still change the
		// count, but the resulting visibility is applied only at the next message.
		if (_loadingNode == null) 
		{
			_loadingNode = UIPackage.CreateObject("NetworkLoadingUI", "NetworkLoadingNode") as NetworkLoadingNode;
			GRoot.inst.AddChild(_loadingNode);
            _loadingNode.sortingOrder = networkLoadingOrder;

            UpdaateLoadingNodeView();
			_loadingNode.visible = false;
		}
	}

    public void UpdaateLoadingNodeView()
    {
        if (_loadingNode != null)
        {
            Vector2 size = Instance.GRootWH;

            if (Instance.isIPhoneX)
            {
                _loadingNode.SetSize(size.x, size.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
                _loadingNode.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
            }
            else
            {
                _loadingNode.size = size;
            }
        }
    }

	void NetworkLoadingHandler(NotificationMessage msg)
	{
		// A UserInfo that converts to true counts as a show request, and anything that converts to
		// false counts as a hide request.
		var show = ObjectConvert.toBool(msg.UserInfo);
		if (show)
		{
			_showLoadingCount++;
		}
		else
		{
			_showLoadingCount--;
		}
		// The count is updated before this check, so requests made while the overlay is missing
		// are not lost.
		if (_loadingNode == null)
		{
			return;
		}
		_loadingNode.show = (_showLoadingCount > 0);
	}
    #endregion
}

public class GlobalController : MonoBehaviour
{
	/// <summary>
	/// Set once Unity reports that the application is quitting. It is static so other code can read
	/// it without a controller reference.
	/// </summary>
	public static bool beingQuit = false;

    private float deltaTime = 0.0f;

	#region Global controller callbacks
	/// <summary>
	/// Each lifecycle callback forwards to Global.Instance. This Awake runs inside AddComponent in
	/// Global's constructor, before Instance has set the screen fields.
	/// </summary>
	void Awake()
	{
		Common.PropertyTestLog("Profile GlobalController Awake ");
		Global.Instance.Awake();
	}

	void Start()
	{
		Common.PropertyTestLog("Profile GlobalController Start ");
		Global.Instance.Start();
	}

	void Update()
	{
		Global.Instance.Update();

        UpdateFPS();
	}

	void OnDestroy()
	{
		// Stops any scene-load or unload coroutine before Global removes its notification
		// registration.
		StopAllCoroutines();
		Global.Instance.OnDestroy();
	}

	void OnApplicationQuit()
	{
		beingQuit = true;
		Debug.Log("OnApplicationQuit");
	}

	protected void OnApplicationPause(bool pauseStatus)
	{
		Global.Instance.OnApplicationPause(pauseStatus);
	}

	protected void OnApplicationFocus(bool focusStatus)
	{
		Global.Instance.OnApplicationFocus(focusStatus);
	}

	private void onAppLovinEventReceived(string ev)
	{
		SingletonData<RewardAdsManager>.Instance.onAppLovinEventReceived(ev);
		SingletonData<IntersAdsManager>.Instance.onAppLovinEventReceived(ev);
	}

	private void OnURLScheme(string param)
	{
		Debug.Log("OnURLScheme param: " + param);
        // The scheme is queued before the popup options run, so those options can see it.
        SingletonData<PopupManager>.Instance.AddURLScheme(param);
        SingletonData<PopupManager>.Instance.TriggerPopupOption(true);
	}

	private void DidBecomeActive(string param)
	{
		Common.Log("游戏回复");

		GameSDK.ChannelManager.Instance.InitOrActiviteAccountSDK();
	}

	private void OnLowMemory()
	{
		Debug.Log("OnLowMemory");
		// Starts an asset unload and does not wait for it to finish.
		Resources.UnloadUnusedAssets();
	}

	#endregion

	public void LoadNewScene(SceneName sceneIndex)
	{
		StartCoroutine(LoadNewSceneAsync(sceneIndex));
	}

	IEnumerator LoadNewSceneAsync(SceneName sceneIndex)
	{
		// WaitForSeconds uses scaled time, so the load starts 0.1 s later unless Time.timeScale is
		// 0. The loop then polls once per frame until the load reports done.
		yield return new WaitForSeconds(0.1f);

		Debug.Log("Loading sceneIndex:" + sceneIndex.ToString());
		AsyncOperation async = SceneManager.LoadSceneAsync((int) sceneIndex);
		while (!async.isDone)
		{
			yield return null;
		}
	}

	public void UnloadUnusedAssets(Action callback)
	{ 
		// These static Clear calls run at once; only Resources.UnloadUnusedAssets is awaited,
		// inside the coroutine.
		DateTimeFormatter.Clear();
		GameLib.UniqueString.Clear();
		GameHTTP.WebSocketRequest.Clear();
		GameHTTP.WebSocketMessage.Clear();
		GameLib.NotificationCenter.NotificationMessage.Clear();
		StartCoroutine(UnloadUnusedAssetsAsync(callback));
	}


	IEnumerator UnloadUnusedAssetsAsync(Action callback)
	{
		Debug.Log("Resources.UnloadUnusedAssets");
		AsyncOperation async = Resources.UnloadUnusedAssets();
		while (!async.isDone)
		{
			yield return null;
		}
		// Runs only after the unload completes. It is called without a null check, so callers must
		// pass a delegate.
		callback();
	}


	private void UpdateFPS()
	{
        if (!CommonConfig.canShowFPS)
        {
            return;
        }
        // Moves the smoothed frame time 10% of the way toward each new frame's time. From 0.020
        // with a 0.030 s frame it becomes 0.021, so single spikes barely change the display.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;

    }

    private void OnGUI()
	{
        if (!CommonConfig.canShowFPS)
        {
            return;
        }

		int w = Screen.width, h = Screen.height;
        GUI.Box(new Rect(0, 0, w * 0.5f, 130), string.Empty);

        GUIStyle style = new GUIStyle();
        // Integer arithmetic: with h = 1920, the rect height is 3840 / 100 = 38 and the font size
        // is 3840 / 60 = 64. The label shows the smoothed frame time in ms and its inverse as fps,
        // so 0.0167 s reads as 16.7 ms and 60 fps.
        Rect rect = new Rect(0, 0, w, h * 2 / 100 * 1);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 60;
        style.normal.textColor = Color.white;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style); 
    }
}
