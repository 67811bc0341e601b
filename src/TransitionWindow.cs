/*
 * Covers a scene or window switch with a full-screen transition popup. TransitionType picks the
 * route. Scene loads the Loading scene first, and when it arrives it unloads unused assets and
 * loads the target scene. Window only unloads unused assets and then finishes in place. Either
 * route sets _canClose, and checkCloseWindow then closes after a 0.25 second delay; in the Scene
 * route TransitionCloseWindowNotification triggers that check after the target scene has loaded.
 * Scene-manager events are subscribed in OnInit and removed in Dispose, and the fade-out ends in
 * CloseAndDispose.
 */
using UnityEngine;
using FairyGUI;
using Assets.Script.Common;
using GameLib.NotificationCenter;
using DG.Tweening;

/// <summary>
/// Integer route codes read by TransitionWindow: Scene for a full scene load, Window for a switch
/// in place.
/// </summary>
public class TransitionType
{
    public const int Scene = 0;
    public const int Window = 1;

}

/// <summary>
/// loading界面
/// </summary>
public class TransitionWindow : PopupWindow<TransitionUI.TransitionNode>
{
    public const string TransitionCloseWindowNotification = "TransitionCloseWindowNotification";
    
    /// <summary>
    /// Target scene: MatchGame selects the battle page, and any other value ends on the education
    /// page.
    /// </summary>
    private SceneName _sceneName = SceneName.MatchGame;
    private int _type;

    // loading界面允许关闭的标志
    private bool _canClose;

    private BaseUISource _uiSource;

    public TransitionWindow(SceneName sceneName = SceneName.MatchGame, int type = TransitionType.Scene)
        : base()
    {
        this._sceneName = sceneName;
        this._type = type;

        string bgPackageName = "LoadingBgUI";
        this._uiSource = new BaseUISource(true, bgPackageName, "TransitionUI");

        Debug.Log("Profile TransitionWindow Construct " + Time.realtimeSinceStartup);
        base.AddUISource(this._uiSource);
        Debug.Log("Profile TransitionWindow AddUISource " + Time.realtimeSinceStartup);

        this.ClosePopupTriggerGuide = false;

        this.PackageName = "TransitionUI";
        this.ResourceName = "TransitionNode";
        this.NeedCheckIPhoneX = false;

    }

    public override void Dispose()
    {
        UnityEngine.SceneManagement.SceneManager.sceneLoaded -= this.OnSceneLoaded;
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded -= this.OnSceneUnloaded;
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged -= this.OnActiveSceneChanged;
        this._uiSource.RemovePackage();
        NotificationCenter.Default.RemoveRegister(TransitionCloseWindowNotification, this, null);
        base.Dispose();
    }

    protected override void OnInit()
    {
        Debug.Log("Profile TransitionWindow OnInit " + Time.realtimeSinceStartup);
        base.OnInit();
        ProhibitAppQuit = false;
        CanAppQuit = false;
        Debug.Log("Profile TransitionWindow base OnInit " + Time.realtimeSinceStartup);
        this.HasBackgroundAlphaChannel = false;
        // Reset so that a close notification arriving before the target scene or window is ready
        // is ignored.
        this._canClose = false;
        // This is the first page only; OnShown switches targets other than MatchGame to education
        // before loading starts.
        if (this._sceneName == SceneName.MatchGame)
            this._mainNode.status.selectedPage = "battle";
        else
            this._mainNode.status.selectedPage = "normal";

        UnityEngine.SceneManagement.SceneManager.sceneLoaded += this.OnSceneLoaded;
        UnityEngine.SceneManagement.SceneManager.sceneUnloaded += this.OnSceneUnloaded;
        UnityEngine.SceneManagement.SceneManager.activeSceneChanged += this.OnActiveSceneChanged;

        NotificationCenter.Default.Register(TransitionCloseWindowNotification, this, (msg) =>
        {
            this.checkCloseWindow();

        });

    }

    protected override void OnShown()
    {
        base.OnShown();

        if (this._sceneName == SceneName.MatchGame)
            this.loadTransition();
        else
        {
            this._mainNode.status.selectedPage = "education";
            this.loadTransition();
        }
    }

    protected override void DoShowAnimation()
    {
        // Fades the background from 0.8 to 1 over 0.1 seconds, and only when the fade completes
        // does OnShown run and start loading.
        this._mainNode.bg.alpha = 0.8f;
        var sequence = this.CreateSequence(true);
        sequence.Append(this._mainNode.bg.DoTweenFade(1, 0.1f, true)).AppendCallback(() =>
        {
            this.OnShown();

        });

    }

    protected override void DoHideAnimation()
    {
        // Fades to 0 over 0.1 seconds, and the window is closed and disposed only after the fade
        // finishes.
        this._mainNode.bg.alpha = 1;
        var sequence = this.CreateSequence(true);
        sequence.Append(this._mainNode.bg.DoTweenFade(0, 0.1f, true)).AppendCallback(() =>
        {
            this.CloseAndDispose();
        });

    }

    void closePopupWindow()
    {
        this.ClosePopupWindow(false, true);

    }
    
    private void OnSceneUnloaded(UnityEngine.SceneManagement.Scene scene)
    {
        Debug.Log("Profile TransitionWindow OnSceneUnloaded " + Time.realtimeSinceStartup);

        UnityEngine.Debug.LogFormat("SceneUnloaded {0}", (SceneName)scene.buildIndex);
    }

    private void OnActiveSceneChanged(UnityEngine.SceneManagement.Scene previousScene, UnityEngine.SceneManagement.Scene scene)
    {
        Debug.Log("Profile TransitionWindow OnActiveSceneChanged " + Time.realtimeSinceStartup);

        var currentName = (SceneName)scene.buildIndex;
        UnityEngine.Debug.LogFormat("ActiveSceneChanged from {0} to {1}", (SceneName)previousScene.buildIndex, currentName);
    }
    
    private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        SceneName index = (SceneName)scene.buildIndex;
        Debug.Log("Profile TransitionWindow OnSceneLoaded " + Time.realtimeSinceStartup);

        UnityEngine.Debug.LogFormat("SceneLoaded buildIndex {0} mode {1}", index, mode);
        // The Loading scene is only a step on the way and does not allow closing. It frees unused
        // assets and then loads the real target, whose own sceneLoaded event sets _canClose.
        if (index == SceneName.Loading)
        {
            Global.Instance.UnloadUnusedAssets(()=> {

                Global.Instance.LoadNewScene(this._sceneName);

            });
            return;
        }

        this._canClose = true;
    }

    private void loadTransition()
    {
        // Windows are hidden through PopupManager, with this window passed in, before any loading
        // begins.
        PopupManager.Instance.HideAllWindow(this);

        if (this._type == TransitionType.Scene)
            Global.Instance.LoadNewScene(SceneName.Loading);
        else
        {
            Global.Instance.UnloadUnusedAssets(()=> {

                this.loadNewSceneWindow();
            });
        }

    }

    private void loadNewSceneWindow()
    {
        // In the Window route there is nothing to wait for, so closing is allowed and attempted
        // right away.
        this._canClose = true;
        if (this._sceneName == SceneName.EducationGame)
        {
            GameSoundManager.playMusic("EducationBGM", 1f, 0f);
        }

        this.checkCloseWindow();


    }

    private void checkCloseWindow()
    {
        // Without _canClose the call does nothing, so a later notification must try again.
        if (this._canClose)
        {
            if (this._sceneName == SceneName.MatchGame)
            {
                // Both branches wait 0.25 seconds and then close the same way.
                var sequence = this.CreateSequence(true);
                sequence.AppendInterval(0.25f);
                sequence.OnComplete(() =>
                {
                    this.closePopupWindow();

                });

            }
            else
            {
                var sequence = this.CreateSequence(true);
                sequence.AppendInterval(0.25f);
                sequence.OnComplete(this.closePopupWindow);
            }
        }
    }
}
