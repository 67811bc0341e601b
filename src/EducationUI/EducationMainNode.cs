/*
 * Sizes the education screen to the root view and syncs its scene-dependent controllers once, when
 * the component is built from resources. On devices flagged isIPhoneX the content node is inset
 * between a top bar and a bottom bar; elsewhere it fills the root and the bars are hidden. It then
 * sets each listed eventType controller to the current scene name and picks the main node's event
 * page from the current event data.
 */
using FairyGUI;
using UnityEngine;

namespace EducationUI
{
    public class EducationMainNode : GComponent
    {
        #region GCOM属性
        public EducationBgNode braleroBg;
        public EducationNode mainNode;
        public GGraph topBarNode;
        public GGraph bottomBarNode;
        public const string URL = "ui://i5c3g3lsgt91tadiu9";
        #endregion
        public EducationMainNode() : base()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            #region 变量空间
            #endregion
            #region 变量初始化
            // Runs after the base build, so the children bound by index in ConstructFromXML are
            // ready; EducationNode.Instance and the settings singleton must also exist by then.
            Awake();
            #endregion
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        void Awake()
        {
            ReloadView();
        }

        void ReloadView()
        {
            Vector2 grootWH = Global.Instance.GRootWH;

            if (Global.Instance.isIPhoneX)
            {
                this.size = grootWH;
                // With a root height of 1600, a top height of 100 and a bottom height of 50,
                // mainNode is 1450 tall at y 100, and the bottom bar starts at y 1550.
                mainNode.SetSize(grootWH.x, grootWH.y - ScreenParams.IphoneXTopHeight - ScreenParams.IphoneXBottomHeight);
                mainNode.xy = new Vector2(0, ScreenParams.IphoneXTopHeight);
                topBarNode.visible = true;
                bottomBarNode.visible = true;
                topBarNode.SetSize(grootWH.x, ScreenParams.IphoneXTopHeight);
                bottomBarNode.SetSize(grootWH.x, ScreenParams.IphoneXBottomHeight);
                topBarNode.xy = new Vector2(0, 0);
                bottomBarNode.xy = new Vector2(0, grootWH.y - ScreenParams.IphoneXBottomHeight);
            }
            else
            {
                this.size = grootWH;
                mainNode.size = grootWH;
                mainNode.xy = new Vector2(0, 0);

                topBarNode.visible = false;
                bottomBarNode.visible = false;
            }

            // The same scene name is written to each controller's selectedPage, keeping all seven
            // on one page name.
            braleroBg.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.tableNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.tableNode.startNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.tableNode.startNode.kitchenTableNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.tableNode.endNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.tableNode.cuttingBoardNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;
            mainNode.userLevelNode.eventType.selectedPage = SingletonData<SettingManager>.Instance.currentSceneName;

            // Index 1 when the current event data has isEvent set, index 0 otherwise.
            mainNode.eventType.selectedIndex =  EducationNode.Instance.mainData.currentEventData.isEvent ? 1 : 0;
        }

        void OnDestroy()
        {
        }

        public static EducationMainNode CreateInstance()
        {
            return (EducationMainNode)UIPackage.CreateObject("EducationUI", "EducationMainNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Children are bound by index, so the package layout must keep this order.
            braleroBg = (EducationBgNode)GetChildAt(0);
            mainNode = (EducationNode)GetChildAt(1);
            topBarNode = (GGraph)GetChildAt(2);
            bottomBarNode = (GGraph)GetChildAt(3);
        }
    }
}
