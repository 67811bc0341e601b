/*
 * Singleton that sets up app-wide state once. Awake picks tween and logging settings based on the
 * production flag and registers the FairyGUI binders. Start sets up sound, the font, UI config and
 * WebSocket callbacks that turn server errors and connection failures into alert windows. Both
 * methods are guarded by flags, so repeated calls do nothing. The class also adds and removes a
 * fixed set of common UI packages as a pair, and tracks scene data reloads, doing a full reload
 * first and prefix-based reloads after that.
 */
using CommonUI;
using GameHTTP;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using DG.Tweening;
using FairyGUI;

public sealed class SettingManager : SingletonData<SettingManager>
{
    #region Private Variables.
    // Flag to set if we've been awoken but not yet started.
    private bool hasAwoke = false;
    // Flag to set if we've been started yet.
    private bool hasStarted = false;

    /// <summary>
    /// Guards the AddCommonPackage and RemoveCommonPackage pair so each package is added or removed
    /// only once per cycle.
    /// </summary>
    private bool hasCommonPackageLoaded = false;

    /// <summary>
    /// Holds the scene whose data was last reloaded; it is null until the first ReloadSceneData
    /// call and again after CleanCacheData.
    /// </summary>
    private string _sceneName;
    public string currentSceneName;
    /// <summary>
    /// Zero means the next ReloadSceneData does a full data reload.
    /// </summary>
    private int _reloadSceneCount;

    /// <summary>
    /// True only after exactly one reload: it is 1 after the first ReloadSceneData, and 0 again
    /// after CleanCacheData.
    /// </summary>
    public bool firstLogin { get { return _reloadSceneCount == 1; } }
    #endregion Private Variables.

    #region Instance Members
    // Constructor.
    public SettingManager() : base() { }

    // Perform the presets.
    protected override void OnInit()
    {
        Common.PropertyTestLog("OnInit ");
        CommonConfig.InitServerUrl();
    }
    // Awake.
    public void Awake()
    {
        if (hasAwoke)
        {
            // If we've been awoken yet, there's nothing more to do here.
            return;
        }

        Common.Log(string.Format("Application.version {0}", Application.version));
        // Production starts DOTween in safe mode with errors-only logging, limits Unity logs to
        // warnings and above, turns off BestHTTP logging and catches GTween callback exceptions.
        // Other builds log verbosely and let those exceptions surface.
        if (CommonConfig.IsProduction())
        {
            // Reserves room for 12000 tweeners and 800 sequences up front.
            DOTween.Init(true, true, LogBehaviour.ErrorsOnly).SetCapacity(12000, 800);
            Debug.unityLogger.logEnabled = true;
            Debug.unityLogger.filterLogType = LogType.Warning;
            BestHTTP.HTTPManager.Logger.Level = BestHTTP.Logger.Loglevels.None;
            GTween.catchCallbackExceptions = true;
        }
        else
        {
            DOTween.Init(true, false, LogBehaviour.Verbose).SetCapacity(12000, 800);
            Debug.unityLogger.logEnabled = true;
            BestHTTP.HTTPManager.Logger.Level = BestHTTP.Logger.Loglevels.All;
            GTween.catchCallbackExceptions = false;
        }

        Common.PropertyTestLog("Profile DOTween inited ");

        // FairyGUI binders map package components to their generated classes, so they must be
        // registered before any of these packages' objects are created.
        CommonUIBinder.BindAll();
        ButtonUI.ButtonUIBinder.BindAll();
        LoadingUI.LoadingUIBinder.BindAll();
        EducationUI.EducationUIBinder.BindAll();
        TransitionUI.TransitionUIBinder.BindAll();
        NetworkLoadingUI.NetworkLoadingUIBinder.BindAll();
        ShopUI.ShopUIBinder.BindAll();
        GuideUI.GuideUIBinder.BindAll();
        TestUI.TestUIBinder.BindAll();
        MergeFoodUI.MergeFoodUIBinder.BindAll();
        LevelUpUI.LevelUpUIBinder.BindAll();
        OfflineRewardUI.OfflineRewardUIBinder.BindAll();
        CollectUI.CollectUIBinder.BindAll();
        CollectEffectUI.CollectEffectUIBinder.BindAll();
        PropUI.PropUIBinder.BindAll();
        FacebookUI.FacebookUIBinder.BindAll();
        BoostUI.BoostUIBinder.BindAll();
        GastronomeInfoUI.GastronomeInfoUIBinder.BindAll();
        SettingUI.SettingUIBinder.BindAll();
        InterstitialUI.InterstitialUIBinder.BindAll();
        AdUpgradeFoodUI.AdUpgradeFoodUIBinder.BindAll();
        EventUI.EventUIBinder.BindAll();
        RemoveAdsUI.RemoveAdsUIBinder.BindAll();
        ShopProductUI.ShopProductUIBinder.BindAll();

        // The flag is set only after every binder has run, so if binding throws, the next Awake
        // tries again.
        hasAwoke = true;

        Common.PropertyTestLog("Profile FairyGUI Binder ");

        // With the count at 0 and the scene set to "main", the first ReloadCurrentSceneData does a
        // full reload with an empty prefix.
        _reloadSceneCount = 0;
        currentSceneName = "main";

    }

    // Start.
    public void Start()
    {
        if (hasStarted)
        {
            return;
        }

        //Source of Data
        Global global = Global.Instance;
        Debug.LogFormat("Global instance {0}", global);

        Common.PropertyTestLog("Profile GlobalController inited ");

        GameSoundManager.startConfigAll();
        Common.PropertyTestLog("Profile GameSoundManager inited ");

        SetDefaultFont();

        // Alpha 1 makes the modal backdrop fully opaque black; a drag sensitivity of 0 pixels
        // starts a drag with no movement threshold.
        UIConfig.modalLayerColor = new Color(0, 0, 0, 1);
        UIConfig.touchScrollSensitivity = 80;
        UIConfig.touchDragSensitivity = 0;
        UIConfig.buttonSound = new NAudioClip(GameSoundManager.loadButtonSFX());

        Common.PropertyTestLog("Profile UIConfig inited ");

        WebSocketManager manager = WebSocketManager.Instance;

        // These handlers are added with +=, and the hasStarted guard keeps them from being added
        // twice.
        manager.GetUserIdEvent += () => {
            return DataHandler<UserBaseDataHandler>.Instance.GameBaseUserData.userId;
        };
        manager.ResponseErrorEvent += (title, errorCode, popupType, useFloatConfirm, action) =>
        {
            WebSocketResponseError(title, errorCode, popupType, useFloatConfirm, action);
        };
        manager.ConnectFailEvent += () =>
        {
            WebSocketHandleError(Common.LocalizedStringForKey("Plase try later and reload"));
        };

        hasStarted = true;
    }

    private void WebSocketResponseError(string title, ServerErrorCode errorCode, ErrorPopupType popupType, bool useFloatConfirm, OnRestart action)
    {
        // The localization key is built from the numeric error code; for example, code 5 looks up
        // "ServerErrorKey5".
        string content = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)errorCode));
        AlertWindowOkEvent okEvent = null;
        bool needPopup = true;
        // Confirm shows a window whose OK does nothing, Restart passes the error code back through
        // action on OK, and Reload swaps in the generic reload message. Any other popup type
        // leaves okEvent null, so no window is shown.
        switch (popupType)
        {
            case ErrorPopupType.Confirm:
                okEvent = () => { };
                break;
            case ErrorPopupType.Restart:
                okEvent = () => { action(errorCode); };
                needPopup = false;
                break;
            case ErrorPopupType.Reload:
                okEvent = () => { };
                needPopup = false;
                content = Common.LocalizedStringForKey("Plase try later and reload");
                break;
        }
        if (okEvent != null)
        {
            if (errorCode > ServerErrorCode.OK)
            {
                if (useFloatConfirm)
                {

                }
                else
                {
                    SimpleAlertWindow window = new SimpleAlertWindow(title, content, okEvent);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                }
            }
            else
            {
                SimpleAlertWindow window = new SimpleAlertWindow(title, content, okEvent);
                // needPopup is applied only in this branch, where errorCode is not above OK; here
                // it is false for Restart and Reload.
                window.CheckPopup = needPopup;
                SingletonData<PopupManager>.Instance.ShowWindow(window);
            }
        }

    }

    private void WebSocketHandleError(string content)
    {
        // The socket is cleaned up before the alert is shown, so the user sees the message only
        // after the connection has been dropped.
        WebSocketManager.Instance.Clean();
        SimpleAlertWindow window = new SimpleAlertWindow(string.Empty, content, () => { });
        window.CheckPopup = false;
        SingletonData<PopupManager>.Instance.ShowWindow(window);
        window.ConfirmButton.title = Common.LocalizedStringForKey("OkTitle");
    }

    public void AddCommonPackage() {
        if (hasCommonPackageLoaded) {
            return;
        }
        CacheManager.AddPackage("CommonUI");
        CacheManager.AddPackage("ButtonUI");
        CacheManager.AddPackage("NoFiliterUI");
        CacheManager.AddPackage("GuideUI");
        CacheManager.AddPackage("NetworkLoadingUI");

        hasCommonPackageLoaded = true;
    }

    public void RemoveCommonPackage() {
        if (!hasCommonPackageLoaded) {
            return;
        }
        // Removes the same five packages that AddCommonPackage adds.
        CacheManager.RemovePackage("CommonUI");
        CacheManager.RemovePackage("ButtonUI");
        CacheManager.RemovePackage("NoFiliterUI");
        CacheManager.RemovePackage("GuideUI");
        CacheManager.RemovePackage("NetworkLoadingUI");

        hasCommonPackageLoaded = false;
    }

    public void SetDefaultFont(string lang = null)
    {
        if (lang == null)
        {
            // When no language is given it falls back to the current language; a null result is
            // then handled like "en".
            lang = Common.GetCurrentLanguage();
        }
        if (lang == null || lang == "en")
        {
            UIConfig.defaultFont = "res/Fonts/LinotypeDINNextLTProBoldCondensed";
        }
        else
        {

            UIConfig.defaultFont = "res/Fonts/SourceHanSansCN-Bold";
        }

        UIConfig.defaultFont = "res/Fonts/LinotypeDINNextLTProBoldCondensed";

    }

    public void ReloadCurrentSceneData() {
        // currentSceneName is "main" after Awake and after CleanCacheData.
        ReloadSceneData(currentSceneName);
    }

    public void ReloadSceneData( string sceneName )
    {
        // Asking for the same scene twice in a row does nothing; CleanCacheData clears _sceneName
        // so the same scene can be reloaded.
        if (_sceneName == sceneName)
        {
            return;
        }
        _sceneName = sceneName;
        // "main" or null gives an empty prefix; any other name becomes the prefix, so "event1"
        // sets ExtraPrefix to "event1".
        DataHandlerUtils.ExtraPrefix = _sceneName == null || _sceneName == "main" ? string.Empty : _sceneName;
        // The first reload loads all game data, and later ones reload config and data for the
        // current prefix only.
        if(_reloadSceneCount == 0)
        {
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();
        }
        else
        {
            ConfigHandler<ModuleManager>.Instance.ReloadGameConfigByPrefix();
            ConfigHandler<ModuleManager>.Instance.ReloadGameDataByPrefix();
        }
        // After the first reload this count is 1, which is when firstLogin reports true.
        _reloadSceneCount++;
    }

    /// <summary>
    /// Resets the reload state so the next ReloadSceneData runs even for the same scene and does a
    /// full reload again.
    /// </summary>
    public void CleanCacheData() {
        _sceneName = null;
        _reloadSceneCount = 0;
        currentSceneName = "main";
    }
    #endregion

}
