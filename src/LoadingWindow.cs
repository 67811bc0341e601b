/*
 * Shows the loading popup, with a background package chosen by the iPad flag, and closes it once a
 * scene has loaded and a close notification arrives. Scene-manager events are subscribed in OnInit
 * and removed in Dispose. OnSceneLoaded records that closing is allowed and which scene arrived.
 * The notification handler closes only when that scene's name matches the stored target, and
 * hiding puts off the real close and dispose by one second through a timer.
 */
using System.Collections.Generic;
using FairyGUI;
using Assets.Script.Common;
using GameLib.NotificationCenter;
using DG.Tweening;

/// <summary>
/// loading界面
/// </summary>
public class LoadingWindow : PopupWindow<LoadingUI.LoadingNode>
{
    public const string LoadingCloseWindowNotification = "LoadingCloseWindowNotification";

    private SceneName _sceneName = SceneName.EducationGame;
    private BaseUISource _uiSource;

    // loading界面允许关闭的标志
    private bool _canClose;
    private string _closeName;

    public LoadingWindow()
        : base()
    {
        string bgPackageName = "LoadingBgUI";
        if (Global.Instance.isIpad)
            bgPackageName = "LoadingIpadBgUI";

        // The same iPad flag picks both the package added here and the background URL set in
        // OnInit, so the two must stay in step.
        this._uiSource = new BaseUISource(true, bgPackageName, "LoadingUI");
        base.AddUISource(this._uiSource);

        this.PackageName = "LoadingUI";
        this.ResourceName = "LoadingNode";

        this.CheckPopup = false;
        this.ClosePopupTriggerGuide = false;
        this.NeedCheckIPhoneX = false;

    }

    public override void Dispose()
    {
        // Cancels a pending close timer so CloseLoadingWindow cannot run after this window has
        // been disposed.
        Timers.inst.Remove(this.CloseLoadingWindow);

        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= this.OnSceneLoaded;
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= this.OnSceneUnloaded;
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= this.OnActiveSceneChanged;
        
        this._uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister(LoadingCloseWindowNotification, this, null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();

        string url = "ui://LoadingBgUI/LoadingBackground";
        if (Global.Instance.isIpad)
            url = "ui://LoadingIpadBgUI/LoadingBackground";
        this._mainNode.background.url = UIPackage.NormalizeURL(url);
        ProhibitAppQuit = false;
        CanAppQuit = false;

        UnityEngine.SceneManagement.SceneManager.sceneLoaded += this.OnSceneLoaded;
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded += this.OnSceneUnloaded;
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += this.OnActiveSceneChanged;
        NotificationCenter.Default.Register(LoadingCloseWindowNotification, this, (msg) =>
        {
            // _closeName stays null until a scene has loaded, so a notification sent earlier is
            // ignored. _sceneName is never reassigned, so only the EducationGame scene's name
            // passes.
            if (this._canClose && this._closeName != null && this._closeName == this._sceneName.toString())
                this.ClosePopupWindow(false, this.CheckPopup);

        });

    }

    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // The build index is cast straight to SceneName, so the enum values must follow the scene
        // build order.
        SceneName index = (SceneName)scene.buildIndex;
        UnityEngine.Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", index, mode);

        this._canClose = true;
        this._closeName = index.toString();
    }

    private void OnSceneUnloaded(UnityEngine.SceneManagement.Scene scene)
    {
        UnityEngine.Debug.LogFormat("SceneUnloaded {0}", (SceneName)scene.buildIndex);
    }

    private void OnActiveSceneChanged(UnityEngine.SceneManagement.Scene previousScene, UnityEngine.SceneManagement.Scene scene)
    {
        var currentName = (SceneName)scene.buildIndex;
        UnityEngine.Debug.LogFormat("ActiveSceneChanged from {0} to {1}", (SceneName)previousScene.buildIndex, currentName);
    }

    protected override void DoShowAnimation()
    {
        this.OnShown();

    }

    protected override void DoHideAnimation()
    {
        // Waits 1 second, once, before closing; Dispose removes this timer if the window is
        // disposed first.
        Timers.inst.Add(1f, 1, this.CloseLoadingWindow);
    }

    private void CloseLoadingWindow(object param)
    {
        UnityEngine.Debug.Log("CloseLoadingWindow");
        this.CloseAndDispose();
        // Also tells PopupManager that the loading window is closed, after this window has been
        // disposed.
        PopupManager.Instance.CloseLoadingWindow();


    }

}
