/*
 * Sets up and tears down the education scene. Awake reloads the scene settings and spawns a
 * TrashMan object from a prefab. It then builds the guide layer hidden, registers the base UI
 * package and one package named after the current scene, unloads unused assets, and finally builds
 * the main panel and publishes it through the static eduPanel. Start closes the loading and
 * transition windows by notification, starts the music, and fixes input and frame rate. OnDestroy
 * undoes this: it clears eduPanel, stops music and coroutines, destroys the TrashMan and removes
 * each package that Awake added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExcelConfig;
using UnityEngine.SceneManagement;
using GameLib.NotificationCenter;
using FairyGUI;

public class EducationController : MonoBehaviour
{
    public static UIPanel eduPanel;

    public const string ResourceName = "EducationNode";
    /// <summary>
    /// The {0} slot takes the current scene name. For example, a scene named "X" gives
    /// "EducationXUI".
    /// </summary>
    private const string PackName = "Education{0}UI";

    /// <summary>
    /// Records every package added in Awake, so OnDestroy removes exactly that set.
    /// </summary>
    private List<string> _addPackageList = new List<string>();


    void Awake()
    {
        Common.PropertyTestLog("Profile EducationController Awake ");
        SingletonData<SettingManager>.Instance.ReloadCurrentSceneData();
        
        this.awakeTrashMan();

        Global.Instance.CreateGuideLayerNode();
        Global.Instance.GuideLayer.visible = false;
        Common.PropertyTestLog("Profile EducationController ReloadLevel ");

        this._addPackageList.Add("EducationUI");
        string editionPackage = String.Format(PackName, SingletonData<SettingManager>.Instance.currentSceneName);
        this._addPackageList.Add(editionPackage);
        foreach (string packageName in this._addPackageList)
        {
            CacheManager.AddPackage(packageName);
        }

        Common.PropertyTestLog("Profile EducationController AddPackage ");

        Resources.UnloadUnusedAssets();
        Common.PropertyTestLog("Profile EducationController UnloadUnusedAssets ");

        UIPanel panel = this.GetComponent<UIPanel>();
        // The component comes from "EducationUI", which is added above, so CreateUI must run after
        // the package loop.
        panel.packageName = "EducationUI";
        panel.componentName = "EducationMainNode";
        panel.CreateUI();
        EducationController.eduPanel = panel;

        Common.PropertyTestLog("Profile EducationController CreateUI ");

        Global.Instance.sceneType = GlobalSceneType.SceneTypeEdu;
    }

    void OnDestroy()
    {
        EducationController.eduPanel = null;
        GameSoundManager.stopMusic();

        this.StopAllCoroutines();

        this.destroyTrashMan();

        foreach (string packageName in this._addPackageList)
        {
            CacheManager.RemovePackage(packageName);
        }
        // Clearing the list stops a second teardown from removing the packages again.
        this._addPackageList.Clear();
    }


    private void awakeTrashMan()
    {
        // The instantiated object is not kept here; destroyTrashMan finds it again through
        // TrashMan.instance.
        GameObject obj = GameObject.Instantiate(SingletonData<FileUtils>.Instance.LoadFromFile<Transform>("TrashManObject.prefab")).gameObject;
        TrashMan trashMan = obj.GetComponent<TrashMan>();
        Debug.Log("trashMan " + trashMan);
    }

    private void destroyTrashMan()
    {
        // Lets teardown run even when no TrashMan instance exists.
        if(TrashMan.instance == null)
        {
            return;
        }
        GameObject.Destroy(TrashMan.instance.gameObject);
        // Clears the static reference so a later teardown sees no instance.
        TrashMan.instance = null;
    }

    void Start()
    {
        Common.PropertyTestLog("Profile EducationController Start ");

        // Both notifications are posted with a null payload.
        NotificationCenter.Default.Post("LoadingCloseWindowNotification", null);

        NotificationCenter.Default.Post("TransitionCloseWindowNotification", null);
        Common.PropertyTestLog("Profile EducationController Post Notification ");

        GameSoundManager.playMusic("EducationBGM");


        Common.PropertyTestLog("Profile EducationController playMusic ");

        Common.PropertyTestLog("Profile EducationController ReloadBuilding ");

        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
    }

}
