using GameLib.NotificationCenter;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton that queues one-shot popups as bit flags and shows at most one of them per
/// TriggerPopupOption call, in a fixed priority order. It also wraps FairyGUI window stacking
/// helpers.
/// </summary>
internal sealed class PopupManager : SingletonData<PopupManager>
{
    private int _notificationId;
    private PopupNodeOption _popOption;
    private AnimationOption _aniOption;
    private URLSchemeDecoder _urlSchemeDecoder;

    /// <summary>
    /// Each id here pairs with a popup flag. It is read and reset to 0 when that flag is consumed,
    /// and 0 means nothing is pending.
    /// </summary>
    public int NewGetGourmetId;
    public bool HasGetGourmetByAds;
    public int NewGetChefId;
    public int BuyChefId;
    public int UnlcokEventId;
    public int BackEventId;
    #region Instance Members
    // Constructor.
    public PopupManager() { }

    // Perform the presets.
    protected override void OnInit()
    {
        _popOption = PopupNodeOption.None;
        _aniOption = AnimationOption.None;
        _notificationId = 0;
        _urlSchemeDecoder = new URLSchemeDecoder();
    }

    #endregion

    #region PopupOption
    public void clearOption()
    {
        _popOption = PopupNodeOption.None;
        _aniOption = AnimationOption.None;
    }

    private void BackHomeNotification(bool closePopupTriggerGuide =true){
        if(closePopupTriggerGuide)
            GameLib.NotificationCenter.NotificationCenter.Default.Post("BackHomeGuideCheckNotification");
    }

    public void CheckPopupOption(bool initGame = true)
    {
        
    }

    #region NotificationOption
    public void AddNotificationId(int notificationId) {
        // Ids of zero or below are ignored and do not set the NotificationLink flag.
        if (notificationId <= 0)
        {
            return;
        }
        _notificationId = notificationId;
        AddPopupOption(PopupNodeOption.NotificationLink);
    }
    private bool GotoNotificationLink()
    {
        RemovePopupOption(PopupNodeOption.NotificationLink);
        return false;
    }

    #endregion

    #region URLSchemeOption
    public void AddURLScheme(string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            return;
        }
        Dictionary<string, object> dict = JsonParse.DeserializeObject<Dictionary<string, object>>(param);
        // A payload that deserializes to null leaves the decoder contents and the flags as they
        // were.
        if (dict == null)
        {
            return;
        }

        _urlSchemeDecoder.reload(dict);
        AddPopupOption(PopupNodeOption.URLScheme);
    }
    /// <summary>
    /// Keeps the chef with the higher gem value pending. For example, pending chef with gem 50 and
    /// a new chef with gem 80: the new id replaces it. With equal gem, or when the pending id no
    /// longer resolves, the existing id stays.
    /// </summary>
    public void SetBuyChefData(ChefUIData chefUIData)
    {
        if(BuyChefId == 0)
        {
            BuyChefId = chefUIData.data.id;
        }
        else
        {
            ChefUIData data = EducationUI.EducationNode.Instance.mainData.getChefUIDataById(BuyChefId);
            if(data!=null && chefUIData.gem>data.gem)
            {
                BuyChefId = chefUIData.data.id;
            }
        }
    }
    private bool GotoURLScheme()
    {
        RemovePopupOption(PopupNodeOption.URLScheme);
        return false;
    }
    #endregion

    /// <summary>
    /// Runs only in the scene with build index 1 and only while no window is open. Flags are
    /// checked in a fixed order: URL scheme, notification link, back event, event unlock, new chef,
    /// bought chef, interstitial, interstitial prop, event reward, offline reward. The first popup
    /// actually shown ends the call, and the remaining flags wait for a later call. The home
    /// notification is posted only when nothing was shown.
    /// </summary>
    public void TriggerPopupOption(bool closePopupTriggerGuide = true)
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex !=1)
        {
            return;
        }
        if (FairyGUI.GRoot.inst.GetTopWindow() != null)
        {
            return;
        }
        if (HadPopupOption(PopupNodeOption.URLScheme))
        {
            bool isPop = GotoURLScheme();
            if (isPop)
            {
                return;
            }
        }

        if (HadPopupOption(PopupNodeOption.NotificationLink))
        {
            bool isPop = GotoNotificationLink();
            if (isPop)
            {
                return;
            }
        }
        if (HadPopupOption(PopupNodeOption.BackEventNode))
        {
            // Each flag is cleared before its data is checked, so a flag whose data is missing is
            // dropped and the next flag is tried.
            RemovePopupOption(PopupNodeOption.BackEventNode);
            if (BackEventId != 0)
            {
                EventUIData data = EducationUI.EducationNode.Instance.mainData.getEventUIData(BackEventId);
                // The id is reset before the null check so a stale id is never reused on a later
                // call.
                BackEventId = 0;
                if (data != null)
                {
                    EventWindow window = new EventWindow(data.eventData,false,false);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                    return;
                }
            }
        }

        if (HadPopupOption(PopupNodeOption.EventUnlockNode))
        {
            RemovePopupOption(PopupNodeOption.EventUnlockNode);
            if (UnlcokEventId != 0)
            {
                EventUIData data = EducationUI.EducationNode.Instance.mainData.getEventUIData(UnlcokEventId);
                UnlcokEventId = 0;
                if (data != null)
                {
                    EventUnlockWindow window = new EventUnlockWindow(data.eventData, EducationUI.EducationNode.Instance.worldMapBtn);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                    return;
                }
            }
        }

        if (HadPopupOption(PopupNodeOption.ShowChefNode))
        {
            RemovePopupOption(PopupNodeOption.ShowChefNode);
            if (NewGetChefId != 0)
            {
                EducationUI.GastronomeSmallNode smallNode = EducationUI.EducationNode.Instance.GetGastronomeSmallNode(NewGetChefId);
                ChefUIData chefData = EducationUI.EducationNode.Instance.mainData.getChefUIDataById(NewGetChefId);
                NewGetChefId = 0;
                if (smallNode != null && chefData != null)
                {
                    GastronomeWindow window = new GastronomeWindow(chefData.data, smallNode.iconNode);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                    return;
                }
            }
        }

        if (HadPopupOption(PopupNodeOption.BuyChefShowNode))
        {
            RemovePopupOption(PopupNodeOption.BuyChefShowNode);
            if (BuyChefId != 0)
            {
                EducationUI.GastronomeSmallNode smallNode = EducationUI.EducationNode.Instance.GetGastronomeSmallNode(BuyChefId);
                ChefUIData chefData = EducationUI.EducationNode.Instance.mainData.getChefUIDataById(BuyChefId);
                BuyChefId = 0;
                if (smallNode != null && chefData != null)
                {
                    GastronomeWindow window = new GastronomeWindow(chefData.data, smallNode.iconNode);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                    return;
                }
            }
        }

        if (HadPopupOption(PopupNodeOption.Interstitial))
        {
            RemovePopupOption(PopupNodeOption.Interstitial);
            if (NewGetGourmetId != 0)
            {
                GourmetConfig config = EducationUI.EducationNode.Instance.mainData.GetGourmetConfig(NewGetGourmetId);
                // The ads flag is captured before it is reset because the window is built from
                // this copy.
                bool hasAds = HasGetGourmetByAds;
                HasGetGourmetByAds = false;
                NewGetGourmetId = 0;
                if (config != null)
                {
                    InterstitialWindow window = new InterstitialWindow(config, hasAds);
                    SingletonData<PopupManager>.Instance.ShowWindow(window);
                    return;
                }
            }
        }

        if (HadPopupOption(PopupNodeOption.InterstitialProp))
        {
            RemovePopupOption(PopupNodeOption.InterstitialProp);
            InterstitialWindow window = new InterstitialWindow(InterstitialType.Prop);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
            return;
        }


        if (HadPopupOption(PopupNodeOption.EventShowReward))
        {
            RemovePopupOption(PopupNodeOption.EventShowReward);
            FairyGUI.GButton baseBtn = EducationUI.EducationNode.Instance.userLevelNode.eventBtn;
            EventAlertWindow window = new EventAlertWindow(EducationUI.EducationNode.Instance.mainData.currentEventData, EventAlertWindowType.HideGoBtn, true,baseBtn);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
            return;
        }

        if (HadPopupOption(PopupNodeOption.OfflineRewardNode))
        {
            RemovePopupOption(PopupNodeOption.OfflineRewardNode);
            // Shown only when both the gold amount and the key are positive; otherwise the flag is
            // simply consumed.
            if (DataHandler<OfflineDataHandler>.Instance.offlineAddGold > 0 && DataHandler<OfflineDataHandler>.Instance.resourceGoldKey > 0)
            {
                OfflineRewardWindow window = new OfflineRewardWindow(DataHandler<OfflineDataHandler>.Instance.offlineAddGold, DataHandler<OfflineDataHandler>.Instance.resourceGoldKey);
                SingletonData<PopupManager>.Instance.ShowWindow(window);
                return;
            }
        }

        BackHomeNotification(closePopupTriggerGuide);
        return;
    }

    public void CloseLoadingWindow() {
        // Pending options are checked before triggering so that whatever the check adds is
        // included.
        PopupManager.Instance.CheckPopupOption(true);
        PopupManager.Instance.TriggerPopupOption(true);
    }

    public void AddPopupOption(PopupNodeOption popOption)
    {
        // Flags accumulate; adding an already-set flag changes nothing.
        _popOption |= popOption;
    }

    public void RemovePopupOption(PopupNodeOption popOption)
    {
        // Clears only the given bits and leaves the others pending.
        _popOption &= ~popOption;
    }

    private bool HadPopupOption(PopupNodeOption popOption)
    {
        // True if any bit of the argument is set, so a combined mask matches when any one of its
        // flags is pending.
        return ((_popOption & popOption) != 0);
    }

    #endregion

    #region AniOption
    /// <summary>
    /// Same scene gate as the popups. Handles ChefUnlock once per call.
    /// </summary>
    public void TriggerAniOption()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex != 1)
        {
            return;
        }
        if (HasAniOption(AnimationOption.ChefUnlock))
        {
            RemoveAnimation(AnimationOption.ChefUnlock);
            EducationUI.EducationNode.Instance.updateChefUI();
            return;
        }

    }

    public bool HasAniOption(AnimationOption option){
        return ((_aniOption & option) != AnimationOption.None);
    }

    public void AddAnimation(AnimationOption aniOption){
        _aniOption |= aniOption;
    }

    public void RemoveAnimation(AnimationOption aniOption){
        _aniOption &= ~aniOption;
    }

    #endregion

    public void ReloadLoadingScene() {
        // Windows are hidden and flags cleared before loading, so pending popups do not carry into
        // the loading scene.
        HideAllWindow();
        clearOption();
        Global.Instance.LoadNewScene(SceneName.Loading);
    }

    public void ReloadEducationScene(string scene) {
        SingletonData<SettingManager>.Instance.currentSceneName = scene;
        ReloadTransitionScene(SceneName.Education);
    }

    public void ReloadTransitionScene(SceneName sceneName, int type = TransitionType.Scene)
    {
        TransitionWindow window = new TransitionWindow(sceneName,type);
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

    //fairyGUI
    public void ShowWindow(FairyGUI.Window window)
    {
        window.Show();
    }

    public void ShowWindowAfter(FairyGUI.Window window, FairyGUI.Window cover){
        FairyGUI.GRoot root = FairyGUI.GRoot.inst;
        // Inserting at the cover's index places the window directly beneath the cover in GRoot's
        // child order.
        int index = root.GetChildIndex(cover);
        root.AddChildAt(window , index);
    }

    public T ShowWindow<T>()
        where T : FairyGUI.Window, new()
    {
        T window = new T();
        window.Show();
        return window;
    }

    /// <summary>
    /// Hides every Window child of GRoot immediately, except exclude. Non-window children are left
    /// as they are.
    /// </summary>
    public void HideAllWindow(FairyGUI.GObject exclude = null)
    {
        FairyGUI.GObject[] gds = FairyGUI.GRoot.inst.GetChildren();
        foreach (FairyGUI.GObject gd in gds)
        {
            FairyGUI.Window window = gd as FairyGUI.Window;
            if (window == null || window == exclude)
            {
                continue;
            }
            FairyGUI.GRoot.inst.HideWindowImmediately(window, true);
        }
    }

    /// <summary>
    /// Walks GRoot's children from top to bottom. The topmost live popup is always made visible.
    /// Each lower popup stays visible only if it and every popup above it report
    /// HasBackgroundAlphaChannel. For example, top C true, B true, A false: C and B are visible and
    /// A is hidden, along with everything below A.
    /// </summary>
    public void CheckWindowOcclusionCulling(FairyGUI.GObject exclude = null)
    {
        bool hasBackground = true;
        bool isTopWindow = false;
        FairyGUI.GObject[] gds = FairyGUI.GRoot.inst.GetChildren();
        for (int i = gds.Length; i > 0; i--)
        {
            IPopupWindow popWindow = gds[i - 1] as IPopupWindow;
            if (popWindow == null || popWindow == exclude)
            {
                continue;
            }
            if (!isTopWindow)
            {
                if (popWindow.MainNode != null &&
                   popWindow.MainNode.displayObject != null &&
                   !popWindow.MainNode.displayObject.isDisposed)
                {
                    popWindow.MainNode.visible = true;
                    hasBackground = popWindow.HasBackgroundAlphaChannel;
                    isTopWindow = true;
                }
            }
            else
            {
                // Disposed popups below the top still fold their flag into the running value.
                hasBackground = hasBackground ? popWindow.HasBackgroundAlphaChannel : hasBackground;
                if (popWindow.MainNode != null &&
                   popWindow.MainNode.displayObject != null &&
                   !popWindow.MainNode.displayObject.isDisposed)
                {
                    popWindow.MainNode.visible = hasBackground;
                }
            }
        }
    }

    public IPopupWindow GetTopWindow()
    {
        return FairyGUI.GRoot.inst.GetTopWindow() as IPopupWindow;
    }

    /// <summary>
    /// Returns the second FairyGUI.Window counted from the top, or null when there are fewer than
    /// two. The explicit cast throws if that window is not an IPopupWindow.
    /// </summary>
    public IPopupWindow GetSecondWindow()
    {
        int windowCount = FairyGUI.GRoot.inst.numChildren;
        int index = 0;
        for (int i = windowCount - 1; i>=0; i--)
        {
            FairyGUI.GObject go = FairyGUI.GRoot.inst.GetChildAt(i);
            if (go is FairyGUI.Window)
            {
                index++;
                if(index == 2)
                {
                    return (IPopupWindow)go;
                }
            }
        }

        return null;
    }

    public bool CheckTopWindow(string resourceName)
    {
        IPopupWindow window = GetTopWindow();
        return window != null && window.ResourceName == resourceName;
    }

    /// <summary>
    /// Returns the first match in bottom-to-top child order, or null.
    /// </summary>
    public IPopupWindow GetWindow(string resourceName)
    {
        FairyGUI.GObject[] gds = FairyGUI.GRoot.inst.GetChildren();
        foreach (FairyGUI.GObject gd in gds)
        {
            IPopupWindow popWindow = gd as IPopupWindow;
            if (popWindow == null)
            {
                continue;
            }
            if (popWindow.ResourceName == resourceName)
            {
                return popWindow;
            }

        }
        return null;
    }

    public void PostNotification(string content)
    {
    }
    /*-----------------------------ProcessErrorCode---------------------------------*/

    public static void ProcessErrorCode(ServerErrorCode errorCode, int costId = 0, CommonUI.AlertWindowOkEvent callback = null)
    {
        double lackCost = 0;
        // A costId of 0 skips the lookup, so the lack count stays 0.
        if (costId != 0)
        {
            lackCost = ConfigHandler<ObjectDataHandler>.Instance.GetFirstLackCount(costId);
        }
        ProcessErrorCodeForLackCount(errorCode, lackCost, callback);
    }

    public static void ProcessErrorCodeForLackCount(ServerErrorCode errorCode, double lackCount = 0, CommonUI.AlertWindowOkEvent callback = null)
    {
        if (errorCode == ServerErrorCode.OK)
        {
            return;
        }
            
    }

    public static void NormalProcessErrorCode(ServerErrorCode errorCode)
    {
        // The localization key is built from the numeric code; for example, code 5 gives
        // "ServerErrorKey5".
        string content = Common.LocalizedStringForKey(string.Format("ServerErrorKey{0}", (int)errorCode));
        CommonUI.SimpleAlertWindow window = new CommonUI.SimpleAlertWindow(string.Empty, content);
        SingletonData<PopupManager>.Instance.ShowWindow(window);
    }

}
