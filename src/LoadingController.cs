/*
 * Drives the loading scene. Awake unloads unused assets, then runs SettingManager's Awake and
 * starts the stats SDK. Start turns off multi-touch, caps the frame rate at 60 and runs
 * SettingManager's Start. It then shows the loading window and applies the full-screen scale.
 * Unity runs every Awake before any Start, so SettingManager's Awake always comes before its
 * Start.
 */
using UnityEngine;
using GameLib.NotificationCenter;

public class LoadingController : MonoBehaviour
{
    void Awake()
    {
        Common.PropertyTestLog("Profile LoadingController Awake ");

        Resources.UnloadUnusedAssets();
        Common.PropertyTestLog("Profile LoadingController UnloadUnusedAssets ");
        SingletonData<SettingManager>.Instance.Awake();
        GameSDK.ChannelManager.Instance.InitStatSDK();
    }

    void Start()
    {
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        SingletonData<SettingManager>.Instance.Start();

        InitLoading();
    }

    private void InitLoading()
    {
        Common.PropertyTestLog("Profile LoadingController InitLoading ");

        // The window is shown only after SettingManager.Start has run.
        SingletonData<PopupManager>.Instance.ShowWindow<LoadingWindow>();
        Common.PropertyTestLog("Profile LoadingController ShowWindow LoadingWindow ");

        Global.Instance.SetFullScreenSaScale();
        Common.PropertyTestLog("Profile LoadingController SetFullScreenSaScale ");
    }

    void OnDestroy()
    {

    }
}
