/*
 * Debug panel listing test actions in a virtual list; tapping a row calls, by name through
 * ObjectConvert.invokeMethod, the private method stored under "action" in that row's dictionary.
 * The constructor builds the fixed rows, and Awake, run from ConstructFromResource, appends one
 * reward-food row per food id before binding the renderer and setting numItems. FairyGUI calls
 * ConstructFromXML during base.ConstructFromResource, so the four child fields it binds are ready
 * when Awake uses list and versionLabel. Most action methods are one-line calls into
 * EducationNode, PopupManager and other singletons, and a few keep counters between presses.
 */
using System.Collections.Generic;
using EducationUI;
using FairyGUI;
using GameHTTP;
using GameLib.NotificationCenter;
using Spine.Unity;
using UnityEngine;

namespace TestUI
{
    public class TestNode: GComponent
    {
        public EducationUI.EducationNode eduNode;
        /// <summary>
        /// Ordered rows, each a dictionary with a "title" shown on the cell and an "action" method
        /// name; a row's list item index is its position here.
        /// </summary>
        private List<Dictionary<string, object>> _actions;
        /// <summary>
        /// Level passed to the next LevelUpWindow; starts at 2 and grows by one per popup.
        /// </summary>
        private int _level;
        /// <summary>
        /// Value sent to UpdateInviteCount; starts at 1 and grows by one after each call.
        /// </summary>
        private int _inviteCount;
        /// <summary>
        /// Static, so the hide/show state toggled by TestUIAds carries over between TestNode
        /// instances.
        /// </summary>
        private static bool _hasShow;
        public GGraph background;
        public GButton closeButton;
        public GList list;
        public GTextField versionLabel;
        public const string URL = "ui://szy81fhdojsc0";
        public TestNode()
        {
            // Row order here is display order, and each "action" string must match a parameterless
            // method name on this class exactly, because DispatchTouchEvent looks it up by name.
            _actions = new List<Dictionary<string, object>>();
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "添加金币100000000",
                ["action"] = "TestAddGold",
            });
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "添加宝石100000000",
                ["action"] = "TestAddGem",
            });
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "隐藏测试按钮",
                ["action"] = "TestTestButton",
            });
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "重启游戏",
                ["action"] = "TestReloadGame",
            });
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "TestRequest",
                ["action"] = "TestRequest",
            });
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "测试飘金币", 
                ["action"] = "runGoldAnimation",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "LevelUpWindow",
                ["action"] = "PopupLevelUpWindow",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "FoodInfoWindow",
                ["action"] = "PopupFoodInfoWindow",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "MergeFoodWindow",
                ["action"] = "PopupMergeFoodWindow",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "BoostWindow",
                ["action"] = "PopupBoostWindow",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "测试绑定Facebook",
                ["action"] = "TestFacebookBind",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "设置facebook邀请好友",
                ["action"] = "TestFacebookInvitation",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "GetResoureWindow",
                ["action"] = "TestGetResoureWindow",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "RemoveAdsWindow",
                ["action"] = "TestRemoveAdsWindow",
            }); 
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "广告UI测试",
                ["action"] = "TestUIAds",
            });
           
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "修改网红时间到4秒",
                ["action"] = "ChangeGourmetTime",
            });
            
            _actions.Add(new Dictionary<string, object>
            {
                ["title"] = "设置加速",
                ["action"] = "TestAddSpeedup",
            });
            
            // Starting values for the level-up and invite counters.
            _level = 2;
            _inviteCount = 1;
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            // Runs after base construction so list and versionLabel are already bound by
            // ConstructFromXML.
            Awake();
        }

        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }

        private void Awake()
        {
            //food test
            for (int i = 0; i < EducationNode.Instance.mainData.maxId; i++)
            {
                // One row per food id 0 to maxId-1, numbered from 1 in title and method name; with
                // maxId 3 the rows call TestAddRewardFood1, 2 and 3.
                Dictionary<string, object> tmpDic = new Dictionary<string, object>();
                tmpDic["title"] = string.Format("添加reward food{0}", i + 1);
                tmpDic["action"] = string.Format("TestAddRewardFood{0}", i + 1); 
                _actions.Add(tmpDic);
            }
            
            
            // In a virtual list cells are recycled, so the renderer must reset per-cell state
            // instead of assuming a fresh cell.
            list.itemRenderer = ListItemRenderer;
            list.SetVirtual();
            // Reload sets numItems from _actions.Count, so every row must be added before this
            // call.
            Reload();
        }

        private void OnDestroy()
        {

        }

        private void Reload()
        {
            versionLabel.text = string.Format("Application version {0}", Application.version);
            // Setting numItems makes the virtual list call ListItemRenderer for the rows that are
            // visible.
            list.numItems = _actions.Count;
        }

        private void ListItemRenderer(int index, GObject obj)
        {
            // Row data comes from the item index the list passes in, not from the cell object.
            Dictionary<string, object> actionInfo = ListConvert.objectValue<Dictionary<string, object>>(_actions, index);
            TestCellNode cellNode = obj as TestCellNode;
            cellNode.title = DictionaryConvert.stringValue(actionInfo, "title");
            // Removing before adding keeps a single click handler on a recycled cell; otherwise
            // each re-render would add another and one tap would run the action several times.
            cellNode.onClick.Remove(DispatchTouchEvent);
            cellNode.onClick.Add(DispatchTouchEvent);
        }

        private void DispatchTouchEvent(EventContext context)
        {
            GButton sender = context.sender as GButton;
            // A virtual list's child index is not the data index; ChildIndexToItemIndex converts
            // it, since after scrolling the first child can show a later row.
            int index = list.ChildIndexToItemIndex(this.list.GetChildIndex(sender));
            var actionInfo = _actions[index];
            string action = DictionaryConvert.stringValue(actionInfo, "action");
            // The action string is used as a method name on this instance, so a test method and
            // its row's string must be renamed together.
            ObjectConvert.invokeMethod(this, action);
        }

        //test method
        private void TestAddGold()
        {
            // Adds the fixed amount named in the row title.
            EducationNode.Instance.mainData.addGold(100000000);
        }

        private void TestAddGem()
        {
            EducationNode.Instance.mainData.addGem(100000000);
        }

        private void PopupBoostWindow()
        {
            SingletonData<PopupManager>.Instance.ShowWindow<BoostWindow>();
        }
        
        private void TestRequest()
        {
            // Sends one googleIapValidating request to Pay with fixed parameter values;
            // IAPValidatingHandler does nothing with the response.
            HTTPRequest request = new HTTPRequest("Pay", "googleIapValidating",IAPValidatingHandler);
            request.SetParams("userId", 111);
            request.SetParams("device", "android");
            request.SetParams("transactionId", 1234);
            request.SetParams("storeProductId", 12345);
            request.SetParams("price", "123");
            request.SetParams("currency", "currency");
            request.SetParams("receiptData", "receiptData"); 
            request.PopupType = ErrorPopupType.None;
            request.RequestStart();
        }

        private void IAPValidatingHandler(HTTPRequest request, HTTPMessage response)
        {
        }

        /// <summary>
        /// These fixed-name wrappers exist because DispatchTouchEvent can only invoke parameterless
        /// methods by name; each forwards its number to TestAddRewardFood.
        /// </summary>
        private void TestAddRewardFood1()
        {
            TestAddRewardFood(1);
        } 
        
        private void TestAddRewardFood2()
        {
            TestAddRewardFood(2);
        }  
        
        private void TestAddRewardFood3()
        {
            TestAddRewardFood(3);
        }  
        
        private void TestAddRewardFood4()
        {
            TestAddRewardFood(4);
        }  
        
        private void TestAddRewardFood5()
        {
            TestAddRewardFood(5);
        }  
        
        private void TestAddRewardFood6()
        {
            TestAddRewardFood(6);
        }  
        
        private void TestAddRewardFood7()
        {
            TestAddRewardFood(7);
        }  
        
        private void TestAddRewardFood8()
        {
            TestAddRewardFood(8);
        }  
        
        private void TestAddRewardFood9()
        {
            TestAddRewardFood(9);
        }  
        
        private void TestAddRewardFood10()
        {
            TestAddRewardFood(10);
        }    
        
        private void TestAddRewardFood11()
        {
            TestAddRewardFood(11);
        }  
        
        private void TestAddRewardFood12()
        {
            TestAddRewardFood(12);
        }  
        
        private void TestAddRewardFood13()
        {
            TestAddRewardFood(13);
        }  
        
        private void TestAddRewardFood14()
        {
            TestAddRewardFood(14);
        }  
        
        private void TestAddRewardFood15()
        {
            TestAddRewardFood(15);
        }  
        
        private void TestAddRewardFood16()
        {
            TestAddRewardFood(16);
        }  
        
        private void TestAddRewardFood17()
        {
            TestAddRewardFood(17);
        }  
        
        private void TestAddRewardFood18()
        {
            TestAddRewardFood(18);
        }  
        
        private void TestAddRewardFood19()
        {
            TestAddRewardFood(19);
        }  
        
        private void TestAddRewardFood20()
        {
            TestAddRewardFood(20);
        }  
        
        private void TestAddRewardFood21()
        {
            TestAddRewardFood(21);
        }  
        
        private void TestAddRewardFood22()
        {
            TestAddRewardFood(22);
        }  
        
        private void TestAddRewardFood23()
        {
            TestAddRewardFood(23);
        }  
        
        private void TestAddRewardFood24()
        {
            TestAddRewardFood(24);
        }  
        
        private void TestAddRewardFood25()
        {
            TestAddRewardFood(25);
        }  
        
        private void TestAddRewardFood26()
        {
            TestAddRewardFood(26);
        }  
        
        private void TestAddRewardFood27()
        {
            TestAddRewardFood(27);
        }  
        
        private void TestAddRewardFood28()
        {
            TestAddRewardFood(28);
        }  
        
        private void TestAddRewardFood29()
        {
            TestAddRewardFood(29);
        }  
        
        private void TestAddRewardFood30()
        {
            TestAddRewardFood(30);
        }  
        
        private void TestAddRewardFood31()
        {
            TestAddRewardFood(31);
        }  
        
        private void TestAddRewardFood32()
        {
            TestAddRewardFood(32);
        }  
        
        private void TestAddRewardFood33()
        {
            TestAddRewardFood(33);
        }  
        
        private void TestAddRewardFood34()
        {
            TestAddRewardFood(34);
        }  
        
        private void TestAddRewardFood35()
        {
            TestAddRewardFood(35);
        }  
        
        private void TestAddRewardFood36()
        {
            TestAddRewardFood(36);
        }  
        
        private void TestAddRewardFood37()
        {
            TestAddRewardFood(37);
        }  
        
        private void TestAddRewardFood38()
        {
            TestAddRewardFood(38);
        }  
        
        private void TestAddRewardFood39()
        {
            TestAddRewardFood(39);
        }  
        
        private void TestAddRewardFood40()
        {
            TestAddRewardFood(40);
        }  
        
        private void TestAddRewardFood(int i)
        {
            // Keeps the id below maxId: with maxId 10, i = 4 gives food 4, while i = 10 or more
            // gives food 9.
            int foodId = EducationNode.Instance.mainData.maxId > i ? i : EducationNode.Instance.mainData.maxId - 1;
            // The food is created as a reward, with FoodSource.Reward rather than Buy.
            EducationNode.Instance.unitMgr.createFoodByOperate(foodId, FoodSource.Reward);
        }

        private void runGoldAnimation()
        {
            EducationNode.Instance.runGoldAnimation();
        }

        private void PopupLevelUpWindow()
        {
            // Each press shows the next level, 2, then 3, then 4, since _level only grows.
            LevelUpWindow levelUpWindow = new LevelUpWindow(_level);
            SingletonData<PopupManager>.Instance.ShowWindow(levelUpWindow);
            _level++;
        }

        private void PopupFoodInfoWindow()
        {
            // Always shows the info window for food id 30.
            FoodInfoWindow foodInfoWindow = new FoodInfoWindow(30);
            SingletonData<PopupManager>.Instance.ShowWindow(foodInfoWindow);
        }
        
        private void PopupMergeFoodWindow()
        {
            MergeFoodWindow window = new MergeFoodWindow(30, true);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }  
        
        
        private void TestFacebookBind()
        {
            DataHandler<FacebookManager>.Instance.TestLogin();
        }

        private void TestGetResoureWindow()
        {
            // Opens the resource window with a key count of "resourceGem" and 3.
            ObjectKeyCount keyCount = new ObjectKeyCount("resourceGem", 3);
            ResourceGetWindow window = new ResourceGetWindow(keyCount);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void TestFacebookInvitation()
        {
            // Sends the current count and then increments, so successive presses send 1, 2, 3.
            DataHandler<FacebookAdditionDataHandler>.Instance.UpdateInviteCount(_inviteCount);
            _inviteCount++;
        }

        private void TestUIAds()
        {
            float alpha = 1;
            // Toggle: the first press sets alpha 0 on the listed main-screen controls and flips
            // _hasShow, the next press sets alpha 1 again.
            if(_hasShow)
            {
                alpha = 1;
                _hasShow = false;
            }
            else
            {    
                alpha = 0;
                _hasShow = true;
            }
            
            EducationNode.Instance.backButton.alpha = alpha;
            EducationNode.Instance.gastronomeList.alpha = alpha;
            EducationNode.Instance.gastronomeList1.alpha = alpha;
            EducationNode.Instance.gastronomeList2.alpha = alpha;
            EducationNode.Instance.rightBtnList.alpha = alpha;
            // These two buttons take alpha through SetAlpha instead of the alpha property.
            EducationNode.Instance.handbookBtn.SetAlpha(alpha);
            EducationNode.Instance.worldMapBtn.SetAlpha(alpha);
            EducationNode.Instance.testButton.alpha = alpha;
            EducationNode.Instance.settingBtn.alpha = alpha;  
            EducationNode.Instance.trashBtn.alpha = alpha;
        }
            
        
        /// <summary>
        /// Each Trigger method forwards to the TapticEngine method of the same name with no
        /// arguments.
        /// </summary>
        private void TriggerWarning()
        {
            TapticEngine.TriggerWarning();
        }
        
        private void TriggerError()
        {
            TapticEngine.TriggerError();
        }
                
        private void TriggerSuccess()
        {
            TapticEngine.TriggerSuccess();
        }   
        
        private void TriggerLight()
        {
            TapticEngine.TriggerLight();
        }  
        
        private void TriggerMedium()
        {
            TapticEngine.TriggerMedium();
        }  
        
        private void TriggerHeavy()
        {
            TapticEngine.TriggerHeavy();
        }  
        
        private void TriggerSelectionChange()
        {
            TapticEngine.TriggerSelectionChange();
        }
        
        private void ChangeGourmetTime()
        {
            EducationNode.Instance.mainData.testGourmet(); 
        }
        
        private void TestTestButton()
        {
            // Sets visible rather than alpha, so toggling alpha in TestUIAds does not bring the
            // button back.
            EducationNode.Instance.testButton.visible = false;
        }

        private void TestRemoveAdsWindow()
        {
            RemoveAdsWindow window = new RemoveAdsWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        private void TestReloadGame()
        {
            // Runs a full reset: the database is dropped, game data reloaded and cached settings
            // cleared before the loading scene is reloaded.
            ConfigHandler<ModuleManager>.Instance.DropDB();
            ConfigHandler<ModuleManager>.Instance.ReloadGameData();
            SingletonData<SettingManager>.Instance.CleanCacheData();
            SingletonData<PopupManager>.Instance.ReloadLoadingScene();
        }
        
        private void TestAddSpeedup()
        {
            EducationNode.Instance.mainData.TestAddSpeedup(-10000);
        }

        public static TestNode CreateInstance()
        {
            // The cast throws if the object the TestUI package creates for "TestNode" is not this
            // class.
            return (TestNode) UIPackage.CreateObject("TestUI", "TestNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // Children are bound by position 0 to 3, so reordering children in the resource
            // changes which control each field gets, and the casts fail on a type mismatch.
            background = (GGraph) GetChildAt(0);
            closeButton = (GButton) GetChildAt(1);
            list = (GList) GetChildAt(2);
            versionLabel = (GTextField) GetChildAt(3);
        }
        
    }
}
