/*
 * Runs the main education screen as a FairyGUI component. Awake builds a data model, rules, units,
 * object pools, button handlers and notification handlers, then registers a per-frame timer; each
 * frame advances data, units and rules and moves a status machine from Prepare through Start to
 * Progress. Model events only mark UI sections as dirty, and the late-update pass redraws each
 * marked section once and clears the marks, so several changes in one frame cause a single redraw.
 * Gold and gem labels count toward a new total over ten frames while they pulse in scale. Purchase
 * helpers check currency, ask the unit manager to place food, and deduct the cost only if
 * placement succeeded. They return an error code that the notice popup turns into a localized
 * message.
 */
using DG.Tweening;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

//education
namespace EducationUI
{
    public class EducationNode : GComponent
    {
        public const string URL = "ui://i5c3g3lsgwnt0";

        /// <summary>
        /// Static handle to the live node. Awake sets it and the end of OnDestroy clears it.
        /// buyBtnEvent sends its notice through this handle rather than through this.
        /// </summary>
        public static EducationNode Instance;

        /// <summary>
        /// Width limit in pixels for notice text. Above it, ShowNoticeInformationNode stops
        /// auto-sizing the width and wraps the text at this width.
        /// </summary>
        private static float NotificationInfoW = 1238f;

        /// <summary>
        /// Format of the total gold label, with {0} filled by the shortened number from
        /// ObjectConvert.toMPString. startUI overwrites it with the localized string for the same
        /// key, and because the field is static the localized value stays for later instances.
        /// </summary>
        public static string GoldShowString = "$ {0}";

        #region [Animation]
        /// <summary>
        /// Gem count-up state. _showGemCount is the number on screen, _targetShowGemCount is the
        /// total being approached, _increaseShowGemCount is the amount added per frame, and
        /// _currentGemCount counts frames done out of _gemCount.
        /// </summary>
        private double _showGemCount;
        private double _targetShowGemCount;
        private double _increaseShowGemCount;
        private int _currentGemCount;
        private int _gemCount;

        /// <summary>
        /// Gold counterparts of the gem fields above. They drive the total gold label and the event
        /// gold label together, so both always show the same number.
        /// </summary>
        private double _showGoldCount;
        private double _targetShowGoldCount;
        private double _increaseShowGoldCount;
        private int _currentGoldCount;
        private int _goldCount;

        /// <summary>
        /// Two Spine effects shown while the gourmet multiplier is active. They are created on the
        /// first start and reused by later starts.
        /// </summary>
        private SkeletonAnimation _gourmetGoldSa1, _gourmetGoldSa2;
        /// <summary>
        /// Set by stopGourmetAnimation. The effects are not hidden at once; GourmetGoldSaEvent
        /// hides them when the next matching Spine event arrives while this is true.
        /// </summary>
        private bool _needStopGourmetAnimation;
        #endregion

        #region [UI]
        /// <summary>
        /// While true, the gold count-up pauses where it is. lateUpdateGoldAnimation returns
        /// without touching the counters, so clearing the flag resumes from the same frame.
        /// </summary>
        public bool StopReloadResourceGoldUI;
        /// <summary>
        /// Same pause switch for the gem count-up in lateUpdateGemAnimation.
        /// </summary>
        public bool StopReloadResourceGemUI;
        /// <summary>
        /// Counts quick-buy presses while guide GuideId1 is running; buyBtnEvent ignores presses
        /// after the second.
        /// </summary>
        private int _buyBtnCount;

        /// <summary>
        /// Filled by lateUpdateOutputUI from the model and shown as "current/max" on the start
        /// node's circle label.
        /// </summary>
        private int _currentCircleCount;
        private int _maxCircleCount;
        /// <summary>
        /// The gem label cast to CommonUI.ResourceNode in startUI. Its titleLabel is animated, and
        /// its addBtn opens the product shop.
        /// </summary>
        private CommonUI.ResourceNode _gemResourceNode;

        //[System] SpeedButton
        public SpeedBtn speedButton { get { return tableNode.speedBtn; } }

        //[System] QuickBuyButton
        public QuickBuyBtn quickBuyButton { get { return tableNode.quickBuyBtn; } }

        //[System] ShopButton
        public ShopBtn shopButton { get { return tableNode.shopBtn; } }

        private void startAnimation()
        {
        }

        //[System] Gem Animation
        //Start
        private void startGemLabelAnimation()
        {
            if (_showGemCount == 0)
            {
                _targetShowGemCount = mainData.getTotalGem;
                _showGemCount = _targetShowGemCount;

                _gemResourceNode.titleLabel.text = ObjectConvert.toMPString(_showGemCount);

                return;
            }

            _currentGemCount = 0;
            _gemCount = 10;
            _targetShowGemCount = mainData.getTotalGem;
            _increaseShowGemCount = (_targetShowGemCount - _showGemCount) / _gemCount;

            // Pulse: the label grows to 1.3 times its size in 0.1 s, then returns to normal in
            // 8/60 s (about 0.133 s).
            Sequence q = _gemResourceNode.titleLabel.CreateSequence(true);
            q.Append(_gemResourceNode.titleLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            q.Append(_gemResourceNode.titleLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));
        }

        //[System] Gold Animation
        //Start
        private void startGoldLabelAnimation()
        {
            if (_showGoldCount == 0)
            {
                _targetShowGoldCount = mainData.getTotalGold;
                _showGoldCount = _targetShowGoldCount;

                userLevelNode.totalGoldLabel.text = string.Format(GoldShowString, ObjectConvert.toMPString(_showGoldCount));
                userLevelNode.eventGoldLabel.text = ObjectConvert.toMPString(_showGoldCount);

                return;
            }

            _currentGoldCount = 0;
            _goldCount = 10;
            _targetShowGoldCount = mainData.getTotalGold;
            _increaseShowGoldCount = (_targetShowGoldCount - _showGoldCount) / _goldCount;

            // Both gold labels pulse with the same timings, so they stay in step.
            Sequence q = userLevelNode.totalGoldLabel.CreateSequence(true);
            q.Append(userLevelNode.totalGoldLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            q.Append(userLevelNode.totalGoldLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));

            Sequence e = userLevelNode.eventGoldLabel.CreateSequence(true);
            e.Append(userLevelNode.eventGoldLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            e.Append(userLevelNode.eventGoldLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));
        }

        /// <summary>
        /// Runs once per frame after the dirty-UI pass. The gold and gem count-ups step
        /// independently of each other.
        /// </summary>
        private void lateUpdateAnimation(float dt)
        {
            lateUpdateGoldAnimation();
            lateUpdateGemAnimation();
        }

        //[System] Gold Animation
        //a.Late Update
        private void lateUpdateGoldAnimation()
        {
            if (_currentGoldCount >= _goldCount
                || StopReloadResourceGoldUI)
            {
                return;
            }

            _currentGoldCount++;

            if (_currentGoldCount >= _goldCount)
            {
                _showGoldCount = _targetShowGoldCount;
            }
            else
            {
                _showGoldCount += _increaseShowGoldCount;
            }

            // Rewrites both gold labels every frame of the count-up, including the final frame
            // that lands on the target.
            userLevelNode.totalGoldLabel.text = string.Format(GoldShowString, ObjectConvert.toMPString(_showGoldCount));
            userLevelNode.eventGoldLabel.text = ObjectConvert.toMPString(_showGoldCount);
        }

        //[System] Gem Animation
        //a.Late Update
        private void lateUpdateGemAnimation()
        {
            if (_currentGemCount >= _gemCount
                || StopReloadResourceGemUI)
            {
                return;
            }

            _currentGemCount++;

            if (_currentGemCount >= _gemCount)
            {
                _showGemCount = _targetShowGemCount;
            }
            else
            {
                _showGemCount += _increaseShowGemCount;
            }

            _gemResourceNode.titleLabel.text = ObjectConvert.toMPString(_showGemCount);
        }

        /// <summary>
        /// Starting again clears the stop flag, so a stop that was requested but not yet carried
        /// out by the Spine event is cancelled. Both effects play "ui1" and are made visible each
        /// time.
        /// </summary>
        public void startGourmetAnimation()
        {
            _needStopGourmetAnimation = false;

            if (_gourmetGoldSa1 == null)
            {
                _gourmetGoldSa1 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_415", 2, gourmetGoldSaNode1);
            }

            _gourmetGoldSa1.setAnimation("ui1");
            _gourmetGoldSa1.graph.visible = true;
            // Removing before adding keeps exactly one subscription, however many times the effect
            // is started. Only the first effect's events are watched, and they end both effects.
            _gourmetGoldSa1.state.Event -= GourmetGoldSaEvent;
            _gourmetGoldSa1.state.Event += GourmetGoldSaEvent;

            if (_gourmetGoldSa2 == null)
            {
                _gourmetGoldSa2 = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_416", 2, gourmetGoldSaNode2);
            }

            _gourmetGoldSa2.setAnimation("ui1");
            _gourmetGoldSa2.graph.visible = true;
        }

        private void stopGourmetAnimation()
        {
            _needStopGourmetAnimation = true;
        }

        /// <summary>
        /// Acts only when the Spine event's string form equals "ani.play.eft_ui_415.ui2" and a stop
        /// is pending. The first effect then plays "ui2" through runHideActionByAnimation. The
        /// second effect is cleared, reset to its setup pose and hidden. With no stop pending the
        /// event is ignored and the effects keep running.
        /// </summary>
        private void GourmetGoldSaEvent(Spine.TrackEntry trackEntry, Spine.Event e)
        {
            if (e.ToString() == "ani.play.eft_ui_415.ui2"
                && _needStopGourmetAnimation)
            {
                _gourmetGoldSa1.runHideActionByAnimation("ui2");

                _gourmetGoldSa2.clearTracks();
                _gourmetGoldSa2.skeleton.SetToSetupPose();
                _gourmetGoldSa2.graph.visible = false;
            }
        }


        /// <summary>
        /// Adds a one-shot Spine effect to GRoot at the user level node's position plus half its
        /// size, plays "ui1" with runRemoveActionByAnimation, and pulses both gold labels.
        /// SetLoops(3) repeats each pulse three times, about 0.7 s in all.
        /// </summary>
        public void runGoldAnimation()
        {
            GComponent goldComponent = this.userLevelNode;
            Vector2 goldPosition = goldComponent.xy + goldComponent.size * 0.5f;

            SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_417");
            GRoot.inst.AddChild(sa.graph);
            sa.graph.xy = goldPosition;
            sa.runRemoveActionByAnimation("ui1");

            Sequence q = this.userLevelNode.totalGoldLabel.CreateSequence(true);
            q.Append(this.userLevelNode.totalGoldLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            q.Append(this.userLevelNode.totalGoldLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));
            q.SetLoops(3);

            Sequence e = this.userLevelNode.eventGoldLabel.CreateSequence(true);
            e.Append(this.userLevelNode.eventGoldLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            e.Append(this.userLevelNode.eventGoldLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));
            e.SetLoops(3);
        }

        /// <summary>
        /// Gem counterpart of runGoldAnimation. It uses the same effect asset with animation "ui2",
        /// offsets the effect by a tenth of the node's size instead of half, and pulses only the
        /// gem title label three times.
        /// </summary>
        public void runGemAnimation()
        {
            GComponent gemComponent = this.gemResourceNode;
            Vector2 gemPosition = gemComponent.xy + gemComponent.size * 0.1f;

            SkeletonAnimation sa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_417");
            GRoot.inst.AddChild(sa.graph);
            sa.graph.xy = gemPosition;
            sa.runRemoveActionByAnimation("ui2");

            Sequence q = this._gemResourceNode.titleLabel.CreateSequence(true);
            q.Append(_gemResourceNode.titleLabel.DoTweenScale(Vector2.one * 1.3f, 0.1f));
            q.Append(_gemResourceNode.titleLabel.DoTweenScale(Vector2.one * 1f, 8f / 60f));
            q.SetLoops(3);
        }

        /// <summary>
        /// Wires every button on the screen and then refreshes the shop button's free badge and the
        /// world map view, so both are correct before any model event arrives. The test button is
        /// visible only when CommonConfig.supportTestTool is set, and its handler checks the flag
        /// again.
        /// </summary>
        private void startButton()
        {
            //[System] SpeedButton
            speedButton.onClick.Add(speedBtnEvent);

            //[System] QuickBuyButton
            quickBuyButton.onClick.Add(buyBtnEvent);
            quickBuyButton.sound = new NAudioClip(GameSoundManager.loadQuickBuyButtonSFX());

            //[System] ShopButton
            shopButton.onClick.Add(shopBtnEvent);

            //[System] handbookButton
            handbookBtn.onClick.Add(handbookBtnEvent);

            //[System] worldMapButton
            worldMapBtn.onClick.Add(worldMapBtnEvent);

            //[System] settingButton
            settingBtn.onClick.Add(settingBtnEvent);

            //UI
            testButton.onClick.Add(TestBtnEvent);
            testButton.visible = CommonConfig.supportTestTool;
            backButton.onClick.Add(backButtonEvent);

            tableNode.cuttingBoardNode.plateAddBtn.onClick.Add(plateAddBtnEvent);
            userLevelNode.eventBtn.onClick.Add(eventButtonEvent);
            _gemResourceNode.addBtn.onClick.Add(shopProductEvent);

            onChangeAdBuyFoodEvent();
            onReloadEventStatusEvent();
        }

        /// <summary>
        /// Detaches the handlers of the three table buttons reached through tableNode.
        /// </summary>
        private void stopButton()
        {
            //[System] SpeedButton
            speedButton.onClick.Remove(speedBtnEvent);

            //[System] QuickBuyButton
            quickBuyButton.onClick.Remove(buyBtnEvent);

            //[System] ShopButton
            shopButton.onClick.Remove(shopBtnEvent);
        }

        /// <summary>
        /// Posts the guide notification before opening the prop window, so a running guide step can
        /// react to the press.
        /// </summary>
        private void speedBtnEvent()
        {
            Debug.Log("guide.speedBtnEvent");
            GuideDataHandler.PostNotification("SpeedBtnNotification");

            PropWindow w = new PropWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(w);
        }

        /// <summary>
        /// While guide GuideId1 is active, only the first two presses buy. Later presses return
        /// before buying and before posting QuickBuyNotification. Outside that guide the counter is
        /// left alone and every press buys the model's current buy id.
        /// </summary>
        private void buyBtnEvent()
        {
            if (DataHandler<GuideDataHandler>.Instance.IsGuiding
                && DataHandler<GuideDataHandler>.Instance.CurrentGuideData.GuideConfig.Id == GuideId.GuideId1)
            {
                if (_buyBtnCount >= 2)
                {
                    return;
                }
                _buyBtnCount++;
            }

            ServerErrorCode errorCode = buyFood(mainData.currentBuyId, FoodSource.QuickBuy);
            // A successful buy returns NO_ERROR, which ShowNoticeInformationNode ignores. Any
            // other code appears as a floating notice.
            Instance.ShowNoticeInformationNode(errorCode);

            GuideDataHandler.PostNotification("QuickBuyNotification");
        }

        /// <summary>
        /// Posts the guide notification first, then opens the shop on its food menu.
        /// </summary>
        private void shopBtnEvent()
        {
            GuideDataHandler.PostNotification("ShopBtnNotification");

            ShopWindow win = new ShopWindow(ShopMenuType.Food);
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }

        private void handbookBtnEvent()
        {
            CollectWindow w = new CollectWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(w);
        }

        /// <summary>
        /// Posts the guide notification in both branches. If no event is unlocked, the lock window
        /// shows the first entry of eventDataList, so that list must not be empty there.
        /// </summary>
        private void worldMapBtnEvent()
        {
            GuideDataHandler.PostNotification("GoEventWindowNotification");

            if (mainData.hasUnlockEvent)
            {
                EventWindow w = new EventWindow(null);
                SingletonData<PopupManager>.Instance.ShowWindow(w);
            }
            else
            {
                EventData eventData = DataHandler<EventDataHandler>.Instance.eventDataList[0];
                EventLockWindow commonWindow = new EventLockWindow(eventData);
                SingletonData<PopupManager>.Instance.ShowWindow(commonWindow);

                return;
            }
        }

        private void settingBtnEvent()
        {
            SettingWindow win = new SettingWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }

        /// <summary>
        /// Food is created before gold is taken. A full plate therefore returns PLATE_IS_FULL and
        /// leaves gold untouched, while success returns whatever costGold reports. The source
        /// defaults to FoodSource.Buy, and the quick-buy button passes FoodSource.QuickBuy.
        /// </summary>
        public ServerErrorCode buyFood(int id, int source = FoodSource.Buy)
        {
            double buyFoodCost = mainData.getFoodCost(id);

            bool goldEnough = mainData.checkGoldEnough(buyFoodCost);
            if (goldEnough)
            {
                bool foodCreated = unitMgr.createFoodByOperate(id, source);
                if (foodCreated)
                {
                    return mainData.costGold(buyFoodCost);
                }
                else
                {
                    return ServerErrorCode.PLATE_IS_FULL;
                }
            }
            else
            {
                return ServerErrorCode.GOLD_NOT_ENOUGH;
            }
        }

        /// <summary>
        /// Charges the gold price of id but creates nextId through the reward path, tagged
        /// FoodSource.Reward. As in buyFood, gold is deducted only after the food was placed.
        /// </summary>
        public ServerErrorCode UpgradeBuyFood(int id, int nextId)
        {
            double buyFoodCost = mainData.getFoodCost(id);

            bool goldEnough = mainData.checkGoldEnough(buyFoodCost);
            if (goldEnough)
            {
                bool foodCreated = unitMgr.createFoodByReward(nextId, FoodSource.Reward);
                if (foodCreated)
                {
                    return mainData.costGold(buyFoodCost);
                }
                else
                {
                    return ServerErrorCode.PLATE_IS_FULL;
                }
            }
            else
            {
                return ServerErrorCode.GOLD_NOT_ENOUGH;
            }
        }

        /// <summary>
        /// Gem-priced purchase with the same order as buyFood: check gems, place food with source
        /// Buy, and only then deduct gems. A shortfall returns GEM_NOT_ENOUGH.
        /// </summary>
        public ServerErrorCode gemBuyFood(int id)
        {
            double costGem = mainData.getFoodCostGem(id);

            bool gemEnough = mainData.checkGemEnough(costGem);
            if (gemEnough)
            {
                bool foodCreated = unitMgr.createFoodByOperate(id, FoodSource.Buy);
                if (foodCreated)
                {
                    return mainData.costGem(costGem);
                }
                else
                {
                    return ServerErrorCode.PLATE_IS_FULL;
                }
            }
            else
            {
                return ServerErrorCode.GEM_NOT_ENOUGH;
            }
        }

        /// <summary>
        /// No currency is checked or spent here. The only failure is a full plate, and success
        /// returns NO_ERROR directly.
        /// </summary>
        public ServerErrorCode adBuyFood(int id)
        {
            bool foodCreated = unitMgr.createFoodByReward(id, FoodSource.Reward);
            if (foodCreated)
            {
                return ServerErrorCode.NO_ERROR;
            }
            else
            {
                return ServerErrorCode.PLATE_IS_FULL;
            }
        }

        private void TestBtnEvent()
        {
            if (CommonConfig.supportTestTool)
            {
                SingletonData<PopupManager>.Instance.ShowWindow<TestWindow>();
            }
        }

        private void plateAddBtnEvent(EventContext context)
        {
            SingletonData<PopupManager>.Instance.ShowWindow<BoostWindow>();
        }

        /// <summary>
        /// Does nothing outside event mode. Inside an event it records the current event id, queues
        /// the BackEventNode popup, and reloads the education scene as "main", so the popup can run
        /// after the reload.
        /// </summary>
        private void backButtonEvent(EventContext context)
        {
            if (!mainData.currentEventData.isEvent)
            {
                return;
            }

            SingletonData<PopupManager>.Instance.BackEventId = mainData.currentEventData.id;
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.BackEventNode);
            SingletonData<PopupManager>.Instance.ReloadEducationScene("main");
        }

        /// <summary>
        /// Opens the alert for the current event with its go button hidden, passing the event
        /// button along with it.
        /// </summary>
        private void eventButtonEvent(EventContext context)
        {
            EventAlertWindow window = new EventAlertWindow(mainData.currentEventData, EventAlertWindowType.HideGoBtn, true, userLevelNode.eventBtn);
            SingletonData<PopupManager>.Instance.ShowWindow(window);
        }

        /// <summary>
        /// Opens the product shop; startButton attaches it to the gem node's add button.
        /// </summary>
        public void shopProductEvent()
        {
            ShopProductWindow w = new ShopProductWindow();
            SingletonData<PopupManager>.Instance.ShowWindow(w);
        }

        //Chef
        public EducationData mainData { get; private set; }

        //[System] Chef List
        private List<ChefData> _unlockChefDatas = new List<ChefData>();
        /// <summary>
        /// The three lists hold the unlocked chefs split into rows: the first four go to
        /// _unlockChefDatas, the next five to _unlockChefDatas1, and the rest to _unlockChefDatas2.
        /// The renderers read them by index.
        /// </summary>
        private List<ChefData> _unlockChefDatas1 = new List<ChefData>();
        private List<ChefData> _unlockChefDatas2 = new List<ChefData>();

        /// <summary>
        /// Each row has its own renderer because each maps indices to a different list. All three
        /// rows share chefEvent for clicks.
        /// </summary>
        private void startChefUI()
        {
            this.gastronomeList.itemRenderer = gastronomeItemRender;
            this.gastronomeList1.itemRenderer = gastronomeItemRender1;
            this.gastronomeList2.itemRenderer = gastronomeItemRender2;
            this.gastronomeList.onClickItem.Add(chefEvent);
            this.gastronomeList1.onClickItem.Add(chefEvent);
            this.gastronomeList2.onClickItem.Add(chefEvent);
        }
        /// <summary>
        /// In event mode all three rows are emptied and the split is skipped. Otherwise the rows
        /// are rebuilt from the model each time. For example, 11 unlocked chefs give rows of 4, 5
        /// and 2, and a null list leaves all three rows empty.
        /// </summary>
        public void lateUpdateChefUI()
        {
            if (mainData.currentEventData.isEvent)
            {
                gastronomeList.numItems = 0;
                gastronomeList1.numItems = 0;
                gastronomeList2.numItems = 0;
                return;
            }

            _unlockChefDatas.Clear();
            _unlockChefDatas1.Clear();
            _unlockChefDatas2.Clear();

            List<ChefData> chefDatas = mainData.getUnlockChefDatas();
            if (chefDatas != null)
            {
                for (int i = 0; i < chefDatas.Count; i++)
                {
                    if (i < 4)
                    {
                        _unlockChefDatas.Add(chefDatas[i]);
                    }
                    else if (i >= 4 && i < 9)
                    {
                        _unlockChefDatas1.Add(chefDatas[i]);
                    }
                    else
                    {
                        _unlockChefDatas2.Add(chefDatas[i]);
                    }
                }
            }
            
            // The top row has one extra slot at index 0 for the Facebook entry, so it shows at
            // least one item even with no chefs. Setting numItems makes the list call its renderer
            // for each item.
            gastronomeList.numItems = 1 + _unlockChefDatas.Count;
            gastronomeList1.numItems = _unlockChefDatas1.Count;
            gastronomeList2.numItems = _unlockChefDatas2.Count;

            // A non-zero BuyChefId means a purchased chef is waiting to be shown. Its popup is
            // queued and triggered as soon as the rows are rebuilt.
            if (SingletonData<PopupManager>.Instance.BuyChefId != 0)
            {
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.BuyChefShowNode);
                SingletonData<PopupManager>.Instance.TriggerPopupOption(false);
            }
        }

        /// <summary>
        /// Searches the three rows in order and returns the first node whose chef id matches, or
        /// null if none does. In the top row the Facebook entry is skipped, and in every row nodes
        /// without chef data are skipped. Each child is cast directly, so every child must be a
        /// GastronomeSmallNode.
        /// </summary>
        public GastronomeSmallNode GetGastronomeSmallNode(int chefId)
        {
            foreach (GObject obj in gastronomeList.GetChildren())
            {
                GastronomeSmallNode node = (GastronomeSmallNode)obj;
                if (node.IsFacebook)
                {
                    continue;
                }
                if (node.chefData == null)
                {
                    continue;
                }
                if (node.chefData.id == chefId)
                {
                    return node;
                }
            }

            foreach (GObject obj in gastronomeList1.GetChildren())
            {
                GastronomeSmallNode node = (GastronomeSmallNode)obj;
                if (node.chefData == null)
                {
                    continue;
                }
                if (node.chefData.id == chefId)
                {
                    return node;
                }
            }

            foreach (GObject obj in gastronomeList2.GetChildren())
            {
                GastronomeSmallNode node = (GastronomeSmallNode)obj;
                if (node.chefData == null)
                {
                    continue;
                }
                if (node.chefData.id == chefId)
                {
                    return node;
                }
            }

            return null;
        }

        /// <summary>
        /// Index 0 is the Facebook entry. Index n maps to _unlockChefDatas[n - 1], matching the
        /// extra slot added to numItems.
        /// </summary>
        private void gastronomeItemRender(int index, GObject item)
        {
            GastronomeSmallNode node = (GastronomeSmallNode)item;

            if (index == 0)
            {
                node.ReloadFacebookData();
            }
            else
            {
                node.ReloadChefData(_unlockChefDatas[index - 1]);
            }
        }

        private void gastronomeItemRender1(int index, GObject item)
        {
            GastronomeSmallNode node = (GastronomeSmallNode)item;
            node.ReloadChefData(_unlockChefDatas1[index]);
        }

        private void gastronomeItemRender2(int index, GObject item)
        {
            GastronomeSmallNode node = (GastronomeSmallNode)item;
            node.ReloadChefData(_unlockChefDatas2[index]);
        }

        /// <summary>
        /// The Facebook entry opens FacebookWindow. A chef node with no data is ignored, and any
        /// other chef opens GastronomeWindow anchored on its icon.
        /// </summary>
        private void chefEvent(EventContext context)
        {
            GastronomeSmallNode n = context.data as GastronomeSmallNode;
            if (n.IsFacebook)
            {
                FacebookWindow facebookWindow = new FacebookWindow(n.iconNode);
                SingletonData<PopupManager>.Instance.ShowWindow(facebookWindow);
            }
            else
            {
                if (n.chefData == null)
                {
                    return;
                }
                GastronomeWindow win = new GastronomeWindow(n.chefData, n.iconNode);
                SingletonData<PopupManager>.Instance.ShowWindow(win);
            }            
        }

        /// <summary>
        /// Creates the model, points it back at this node, preloads it, and subscribes the handlers
        /// that turn model changes into UI updates. This must run before startUI, startRule and
        /// startUnit, which all read mainData. The ads handler subscription is on a shared
        /// singleton, so stopData removes it explicitly.
        /// </summary>
        private void startData()
        {
            mainData = new EducationData();
            mainData.mainNode = this;
            mainData.preload();
            mainData.changeResourceEvent += onChangeResource;
            mainData.changeUserDataEvent += onChangeUserData;
            mainData.unlockPlateEvent += onUnlockPlateDataEvent;
            mainData.completeUnlockPlateData += onCompleteUnlockPlateData;
            mainData.changeMaxFoodIdEvent += onChangeMaxFoodIdEvent;
            mainData.changeLevelEvent += onChangeLevelEvent;
            mainData.prepareAppearGourmetEvent += onPrepareAppearGourmetEvent;
            mainData.appearGourmetEvent += onAppearGourmetEvent;
            mainData.disappearGourmetEvent += onDisappearGourmetEvent;
            mainData.changeChefEvent += onChangeChefEvent;
            mainData.unlockChefEvent += onUnlockChefEvent;
            mainData.reloadEventStatusEvent += onReloadEventStatusEvent;
            mainData.unlockEventEvent += onUnlockEventEvent;
            mainData.expireChangeEvent += onExpireChangeEvent;
            mainData.expireOverEvent += onExpireOverEvent;
            DataHandler<AdsDataHandler>.Instance.ChangeAdBuyFoodEvent += onChangeAdBuyFoodEvent;
        }

        /// <summary>
        /// Unsubscribes from the ads handler before stopping the model.
        /// </summary>
        private void stopData()
        {
            DataHandler<AdsDataHandler>.Instance.ChangeAdBuyFoodEvent -= onChangeAdBuyFoodEvent;
            mainData.stop();
        }

        /// <summary>
        /// A gold or gem change marks that label dirty, and any resource change also marks the buy
        /// button. Gold already marks the buy button through updateResourceGoldUI; the dirty set
        /// ignores the repeat.
        /// </summary>
        private void onChangeResource(int id)
        {
            if (id == ResourceData.ResourceGold)
            {
                updateResourceGoldUI();
            }
            else if (id == ResourceData.ResourceGem)
            {
                updateResourceGemUI();
            }

            updateBuyButtonUI();
        }

        private void onChangeUserData()
        {
            updateLvUI();
        }

        /// <summary>
        /// Finds the plate holding this exact PlateData instance by reference, marks it unlocked,
        /// and stops at the first match.
        /// </summary>
        private void onUnlockPlateDataEvent(PlateData plateData)
        {
            foreach (Plate node in unitMgr.plates)
            {
                if (node.plateData == plateData)
                {
                    node.plateStatus = PlateStatus.Unlock;
                    break;
                }
            }
        }

        /// <summary>
        /// A new highest food id posts the guide notification, opens the merge window, and marks
        /// the collection tips and event progress dirty.
        /// </summary>
        private void onChangeMaxFoodIdEvent(int maxFoodId)
        {
            GuideDataHandler.PostNotification("FoodCompoundSuccessNotification");

            MergeFoodWindow win = new MergeFoodWindow(maxFoodId, true);
            SingletonData<PopupManager>.Instance.ShowWindow(win);

            updateCollectUI();
            updateEventUI();
        }

        private void onChangeLevelEvent(int level)
        {
            LevelUpWindow win = new LevelUpWindow(level, true);
            SingletonData<PopupManager>.Instance.ShowWindow(win);
        }

        /// <summary>
        /// If the unit manager cannot place the gourmet, the model is told so it can handle the
        /// failure.
        /// </summary>
        private void onPrepareAppearGourmetEvent(GourmetConfig gourmetConfig)
        {
            bool isCreateSuccess = unitMgr.createGourmet(gourmetConfig);
            if (!isCreateSuccess)
            {
                mainData.createGourmetFail();
            }
        }

        /// <summary>
        /// Has the model add a right-side button entry for the gourmet, then marks the right button
        /// list dirty.
        /// </summary>
        private void onAppearGourmetEvent(GourmetConfig gourmetConfig)
        {
            mainData.getRightButtonUIData(gourmetConfig);
            updateRightButtonUI();
        }

        /// <summary>
        /// Flags the gourmet's right-side entry for removal in the model and redraws the list.
        /// UpdateDisappearRightButtonUIData performs the actual removal by id.
        /// </summary>
        private void onDisappearGourmetEvent(GourmetConfig gourmetConfig)
        {
            mainData.SetRemoveRightButtonUIDataStatus(gourmetConfig);
            updateRightButtonUI();
        }

        public void UpdateDisappearRightButtonUIData(int id)
        {
            mainData.RemoveRightButtonUIData(id);
            updateRightButtonUI();
        }

        private void onChangeChefEvent()
        {
            updateChefUI();
        }

        /// <summary>
        /// Shows or hides the free badge on the shop button from the model's adsHadFree flag. The
        /// ads handler calls it when ad availability changes, and startButton calls it once.
        /// </summary>
        public void onChangeAdBuyFoodEvent()
        {
            tableNode.shopBtn.ShowFree(mainData.adsHadFree);
        }

        /// <summary>
        /// Selects the cutting-board page named by the unlocked plate count clamped to the range 8
        /// to 15. For example, 5 selects "8", 11 selects "11" and 20 selects "15". Foods and
        /// gourmets are then moved to their plates' current positions, since the layout may have
        /// changed.
        /// </summary>
        private void onCompleteUnlockPlateData(int count)
        {
            int page = Mathf.Clamp(count, 8, 15);
            tableNode.cuttingBoardNode.countStatus.selectedPage = page.ToString();

            foreach (Plate plate in unitMgr.plates)
            {
                if (plate.fillType == PlateFillType.Food)
                {
                    plate.food.updatePosition();
                }
                else if (plate.fillType == PlateFillType.Gourmet)
                {
                    plate.gourmet.node.xy = plate.node.xy;
                }
            }
        }

        /// <summary>
        /// If any popup window is open, the chef row refresh is deferred as a queued ChefUnlock
        /// animation. Otherwise the rows are marked dirty at once. Output is marked dirty in both
        /// cases.
        /// </summary>
        private void onUnlockChefEvent()
        { 
            IPopupWindow window = SingletonData<PopupManager>.Instance.GetTopWindow();
            if (window != null) {
                SingletonData<PopupManager>.Instance.AddAnimation(AnimationOption.ChefUnlock);
            } else {
                updateChefUI();
            }

            updateOutputUI();
        }

        private void onReloadEventStatusEvent()
        {
            worldMapBtn.ReloadView();
        }

        /// <summary>
        /// Stores the unlocked event id on the popup manager and queues the EventUnlockNode popup
        /// that reads it.
        /// </summary>
        private void onUnlockEventEvent(int eventId)
        {
            SingletonData<PopupManager>.Instance.UnlcokEventId = eventId;
            SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.EventUnlockNode);
        }

        /// <summary>
        /// Only the "speedup" and "gourmet" modules are handled; other modules are ignored. For
        /// "gourmet", an unexpired multiplier starts the effects and an expired one requests their
        /// stop at the next Spine event.
        /// </summary>
        private void onExpireChangeEvent(ResourceMultipleData multipleData)
        {
            if (multipleData.module == "speedup")
            {
                updateSpeedButtonUI();
                updateOutputUI();
            }
            else if (multipleData.module == "gourmet")
            {
                updateOutputUI();
                if (!multipleData.isExpired)
                {
                    startGourmetAnimation();
                }
                else
                {
                    stopGourmetAnimation();
                }
            }
        }

        /// <summary>
        /// When a multiplier ends, the same modules refresh their UI. The gourmet effects are
        /// always asked to stop here.
        /// </summary>
        private void onExpireOverEvent(ResourceMultipleData multipleData)
        {
            if (multipleData.module == "speedup")
            {
                updateSpeedButtonUI();
                updateOutputUI();
            }
            else if (multipleData.module == "gourmet")
            {
                updateOutputUI();
                stopGourmetAnimation();
            }
        }

        /// <summary>
        /// Opens EventInsertWindow for the current event only when the model reports that the event
        /// is over.
        /// </summary>
        public void checkEventOver()
        {
            bool hasOver = mainData.checkEventOver();
            if (!hasOver)
            {
                return;
            }
            EventInsertWindow w = new EventInsertWindow(mainData.currentEventData);
            SingletonData<PopupManager>.Instance.ShowWindow(w);
        }

        //FairyGUI
        public override void ConstructFromResource()
        {
            // The base call builds the children, and ConstructFromXML assigns the fields from
            // them, before Awake uses those fields.
            base.ConstructFromResource();
            Common.PropertyTestLog("Profile EducationNode base ConstructFromResource ");
            Awake();
        }

        /// <summary>
        /// Only logs and disposes. Teardown is in OnDestroy, which Dispose does not call.
        /// </summary>
        public override void Dispose()
        {
            Debug.Log("EducationNode Dispose");
            base.Dispose();
        }

        /// <summary>
        /// Order matters. Pools come first, then the model, because UI, rules and units read
        /// mainData. Rules must exist before the status is set, since the status setter calls
        /// ruleMgr.updateStatus. The frame timer is registered last, so the first GameUpdate finds
        /// everything built.
        /// </summary>
        private void Awake()
        {
            Instance = this;

            Global.Instance.OnFocus += OnApplicationFocus;

            this.onAddedToStage.Add(AddedToStage);
            this.onRemovedFromStage.Add(RemovedFromStage);

            startNotification();
            startStack();
            startData();
            startUI();
            startRule();
            startUnit();
            startButton();
            startAnimation();

            //status
            status = GameStatus.Prepare;

            //logic
            FairyGUI.Timers.inst.AddUpdate(GameUpdate);
        }

        private void AddedToStage()
        {
            Debug.Log("AddedToStage");
            //每次初始化的时候更新输出
            if (!mainData.currentEventData.isEvent)
            {
                // Total food output times the speed multiplier, shortened for display; the same
                // formula as lateUpdateOutputUI.
                double output = mainData.getAllFoodOutput() * mainData.multipleSpeed;
                string value = ObjectConvert.toMPString(output);
                DataHandler<FoodDataHandler>.Instance.mainSceneOutput = value;
            }

            // On first login, notification registration happens at most once per device, tracked
            // by a user-defaults flag, while HandleLogin runs every time the flag condition holds.
            // The offline popup check runs on every add to stage.
            if (SingletonData<SettingManager>.Instance.firstLogin)
            {
                const string RegisterName = "RegisterNotifcation";
                bool register = Common.BoolFromUserDefaults(RegisterName);
                if (!register)
                {
                    SingletonData<NotificationManager>.Instance.Register();
                    Common.SetBoolToUserDefaults(true, RegisterName);
                }
                SingletonData<NotificationManager>.Instance.HandleLogin();
            }

            mainData.checkPopupOffline();
        }

        private void RemovedFromStage()
        {

        }

        /// <summary>
        /// The Over guard makes teardown run at most once. Setting Over also tells the rule manager
        /// through the status setter before stopRule stops it. The timer and focus handler are
        /// removed and Instance is cleared last.
        /// </summary>
        public void OnDestroy()
        {
            //status
            if (status == GameStatus.Over)
            {
                return;
            }
            status = GameStatus.Over;

            //UI
            stopUI();
            stopButton();
            stopUnit();
            stopRule();
            stopData();

            //Notification
            stopNotification();
    
            //attribute
            stopStack();

            this.onAddedToStage.Remove(AddedToStage);
            this.onRemovedFromStage.Remove(RemovedFromStage);
            FairyGUI.Timers.inst.Remove(GameUpdate);

            Global.Instance.OnFocus -= OnApplicationFocus;
            Instance = null;
            Debug.Log("EducationNode OnDestroy");
        }

        private void playShopSFX()
        {
            GameSoundManager.playSFX(CommonDefine.ShopBGMSFX, 1f);
        }

        /// <summary>
        /// Only losing focus acts: a login notification is scheduled if notifications are allowed.
        /// Regaining focus does nothing.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus == false)
            {
                if (SingletonData<NotificationManager>.Instance.GetNotificationsAllowed())
                {
                    SingletonData<NotificationManager>.Instance.ScheduleLogin();
                }
            }
        }

        //Notification
        public GameLib.NotificationCenter.NotificationCenter noticeCenter { get; private set; }

        /// <summary>
        /// Points noticeCenter at the shared Battle center and clears it, dropping any
        /// registrations left there. The global Default center gets a handler that shows the
        /// ADS_NOT_PLAY notice when a reward request times out.
        /// </summary>
        private void startNotification()
        {
            noticeCenter = GameLib.NotificationCenter.NotificationCenter.Battle;
            noticeCenter.Clear();

            GameLib.NotificationCenter.NotificationCenter.Default.Register(
                "AgainRequestRewardTimeOut",
                this,
                (msg) =>
                {
                    ShowNoticeInformationNode(ServerErrorCode.ADS_NOT_PLAY);
                }
            );
        }

        /// <summary>
        /// Removes this node's registrations from both centers and clears the Battle center again.
        /// </summary>
        private void stopNotification()
        {
            noticeCenter.RemoveRegister(this);
            noticeCenter.Clear();
            GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("AgainRequestRewardTimeOut", this, null);
        }

        /// <summary>
        /// NO_ERROR shows nothing. Any other code becomes the localization key "ServerErrorKey"
        /// followed by its integer value; for example, a code with value 3 looks up
        /// "ServerErrorKey3".
        /// </summary>
        public void ShowNoticeInformationNode(ServerErrorCode errorCode)
        {
            if (errorCode == ServerErrorCode.NO_ERROR)
            {
                return;
            }

            string text = string.Format("ServerErrorKey{0}", ObjectConvert.toInt(errorCode));
            ShowNoticeInformationNode(Common.LocalizedStringForKey(text));
        }

        /// <summary>
        /// The text is first laid out with full auto-size to measure its natural width. If that
        /// exceeds NotificationInfoW, the label switches to height-only auto-size at that fixed
        /// width and the text is set again so it wraps. The node is sized to the info panel and
        /// made non-touchable so it does not block input.
        /// </summary>
        public void ShowNoticeInformationNode(string title)
        {
            NoticeInformationNode node = NoticeInformationNode.CreateInstance();
            GRoot.inst.AddChild(node);
            node.Center();
            node.infoNode.titleLabel.autoSize = AutoSizeType.Both;
            node.infoNode.titleLabel.text = title;
            node.touchable = false;
            if (node.infoNode.actualWidth > NotificationInfoW)
            {
                node.infoNode.titleLabel.autoSize = AutoSizeType.Height;
                node.infoNode.titleLabel.width = NotificationInfoW;
                node.infoNode.titleLabel.text = title;
            }
            node.SetSize(node.infoNode.actualWidth, node.infoNode.actualHeight);
            // Once the animation finishes, the node removes and disposes itself, but only while it
            // and its parent still have display objects.
            node.playAni.Play(delegate () {
                if (node.parent.displayObject != null && node.displayObject != null)
                {
                    GRoot.inst.RemoveChild(node, true);
                }
            });
        }

        /// <summary>
        /// A button tied to a gourmet opens GastronomeWindow with that gourmet's config. Otherwise
        /// the button's id is checked: VIP opens BoostWindow, and other ids do nothing.
        /// </summary>
        private void rightBtnEvent(EventContext context)
        {
            RightButton rightButton = context.data as RightButton;
            if (rightButton.uidata.gourmetConfig != null)
            {
                GastronomeWindow win = new GastronomeWindow(rightButton.uidata.gourmetConfig, rightButton.iconNode, false);
                SingletonData<PopupManager>.Instance.ShowWindow(win);
            }
            else
            {
                switch (rightButton.uidata.id)
                {
                    case RightButtionId.VIP:
                        {
                            BoostWindow win = new BoostWindow();
                            SingletonData<PopupManager>.Instance.ShowWindow(win);
                        }
                        break;
                }
            }
        }

        private void startRightBtnUI()
        {
            rightBtnList.itemRenderer = rightBtnItemRender;
            rightBtnList.onClickItem.Add(rightBtnEvent);
        }

        private List<RightButtonUIData> _rightButtonUIDatas;
        /// <summary>
        /// When the "subscription" system is unlocked, the VIP entry is requested from the model on
        /// every refresh. The model's list is then stored for the renderer, and its count sets the
        /// number of buttons.
        /// </summary>
        public void lateUpdateRightButtonUI()
        {
            bool adsUnlock = DataHandler<UnlockSystemDataHandler>.Instance.isSystemUnlocked("subscription");
            if (adsUnlock)
            {
                mainData.getRightButtonUIData(RightButtionId.VIP);
            }

            _rightButtonUIDatas = mainData.getRightButtonUIDataList();
            rightBtnList.numItems = _rightButtonUIDatas.Count;
        }

        /// <summary>
        /// Returns the first right-side button tied to a gourmet, or null. Children that are not
        /// RightButton are skipped.
        /// </summary>
        public RightButton GetRightButtonByGourmet()
        {
            foreach (GObject obj in rightBtnList.GetChildren())
            {
                if (obj is RightButton btn)
                {
                    if (btn.uidata.gourmetConfig != null)
                    {
                        return btn;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads the entry at this index from the list stored by lateUpdateRightButtonUI and loads
        /// it into the button.
        /// </summary>
        private void rightBtnItemRender(int index, GObject item)
        {
            RightButtonUIData uidata = ListConvert.objectValue(_rightButtonUIDatas, index);
            RightButton node = item as RightButton;
            node.ReloadData(uidata);
        }

        //[Game Rule]
        public RuleManager ruleMgr { get; private set; }

        /// <summary>
        /// Event mode runs only ProduceRule; the normal scene adds TouchRule. Each rule is created
        /// from its type name through DataUtils, so the names must match rule types.
        /// </summary>
        private void startRule()
        {
            ruleMgr = new RuleManager();
            ruleMgr.mainNode = this;

            string[] ruleNames;
            if (mainData.currentEventData.isEvent)
            {
                ruleNames = new string[]
                {
                    "ProduceRule"
                };
            }
            else
            {
                ruleNames = new string[]
                {
                    "ProduceRule",
                    "TouchRule",
                };
            }

            foreach (string ruleName in ruleNames)
            {
                System.Type type = DataUtils.getType(ruleName);
                Rule rule = SingletonData<DataUtils>.Instance.getSkillActivator<Rule>(type);
                ruleMgr.addRule(rule);
            }
        }

        private void stopRule()
        {
            ruleMgr.stop();
        }

        /// <summary>
        /// One pool of reusable display objects per GObjectStack index, from 0 to GObjectStack.Max
        /// - 1.
        /// </summary>
        private Stack<GObject>[] _gObjectStacks;

        private void startStack()
        {
            _gObjectStacks = new Stack<GObject>[GObjectStack.Max];
            for (int i = 0; i < GObjectStack.Max; i++)
            {
                _gObjectStacks[i] = new Stack<GObject>();
            }
        }

        /// <summary>
        /// Disposes only objects still waiting in the pools; objects currently on screen are not in
        /// these stacks.
        /// </summary>
        private void stopStack()
        {
            foreach (Stack<GObject> stack in _gObjectStacks)
            {
                foreach (GObject o in stack)
                {
                    o.Dispose();
                }
                stack.Clear();
            }
        }

        public void pushFoodNode(GObject foodNode)
        {
            pushGObject(foodNode, GObjectStack.FoodNode);
        }

        /// <summary>
        /// Reuses a pooled node and refreshes it with uiData, or creates a new one from uiData when
        /// the pool is empty.
        /// </summary>
        public FoodNode popFoodNode(FoodUIData uiData)
        {
            Stack<GObject> stack = getStack(GObjectStack.FoodNode);
            if (stack.Count == 0)
            {
                return FoodNode.CreateInstance(uiData);
            }
            else
            {
                FoodNode node = (FoodNode)stack.Pop();
                node.updateByUIData(uiData);
                return node;
            }
        }

        public void pushFoodCircleNode(GObject foodNode)
        {
            pushGObject(foodNode, GObjectStack.FoodCircleNode);
        }

        public FoodCircleNode popFoodCircleNode(FoodUIData uiData)
        {
            Stack<GObject> stack = getStack(GObjectStack.FoodCircleNode);
            if (stack.Count == 0)
            {
                return FoodCircleNode.CreateInstance(uiData);
            }
            else
            {
                FoodCircleNode node = (FoodCircleNode)stack.Pop();
                node.updateByUIData(uiData);
                return node;
            }
        }

        /// <summary>
        /// Objects already disposed, or whose display object is disposed, are dropped instead of
        /// pooled. A pooled object is moved under the Global game object's transform; if that
        /// object is null it is still pooled but not reparented. The index must lie within the pool
        /// array.
        /// </summary>
        public void pushGObject(GObject o, int index)
        {
            if (o.isDisposed || o.displayObject.isDisposed)
            {
                return;
            }

            Stack<GObject> stack = _gObjectStacks[index];
            stack.Push(o);
            if (Global.Instance.gameObject != null)
            {
                ToolSet.SetParent(o.displayObject.cachedTransform, Global.Instance.gameObject.transform);
            }
        }

        public Stack<GObject> getStack(int index)
        {
            return _gObjectStacks[index];
        }

        //[Game Status]
        private GameStatus _status;
        /// <summary>
        /// Setting the current value does nothing, so each hook runs once per real transition. The
        /// rule manager is told about the new status before the matching hook runs.
        /// </summary>
        public GameStatus status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;

                ruleMgr.updateStatus(_status);

                if (_status == GameStatus.Start)
                {
                    startGame();
                }
                else if (_status == GameStatus.Progress)
                {
                    progressGame();
                }
                else if (_status == GameStatus.Stop)
                {
                    stopGame();
                }
                else if (_status == GameStatus.Over)
                {
                    overGame();
                }
            }
        }
        private void startGame()
        {

        }

        private void progressGame()
        {

        }

        private void stopGame()
        {

        }

        private void overGame()
        {
        }

        private void battleBegin()
        {
            status = GameStatus.Start;
        }

        /// <summary>
        /// Timers.AddUpdate calls this every frame. It uses Unity's Time.deltaTime and runs the
        /// update pass before the late pass.
        /// </summary>
        private void GameUpdate(object param = null)
        {
            float dt = Time.deltaTime;
            update(dt);
            lateUpdate(dt);
        }

        /// <summary>
        /// Model, units and rules advance every frame whatever the status is. The status then moves
        /// on its own: in the first frame Prepare becomes Start through battleBegin, and in the
        /// next frame Start becomes Progress, where it stays. Start therefore lasts exactly one
        /// frame.
        /// </summary>
        private void update(float dt)
        {
            mainData.update(dt);
            unitMgr.update(dt);
            ruleMgr.update(dt);

            if (_status == GameStatus.Prepare)
            {
                battleBegin();
            }
            else if (_status == GameStatus.Start)
            {
                startUpdate(dt);
            }
            else if (_status == GameStatus.Progress)
            {
                progressUpdate(dt);
            }
            else if (_status == GameStatus.Stop)
            {
                stopUpdate(dt);
            }
            else if (_status == GameStatus.Over)
            {
                overUpdate(dt);
            }
        }

        /// <summary>
        /// Dirty UI is redrawn before the label animations step. A count-up started in this pass
        /// therefore takes its first step in the same frame.
        /// </summary>
        private void lateUpdate(float dt)
        {
            mainData.lateUpdate(dt);
            lateUpdateUI(dt);
            lateUpdateAnimation(dt);
        }

        private void startUpdate(float dt)
        {
            status = GameStatus.Progress;
        }

        private void progressUpdate(float dt)
        {

        }

        private void stopUpdate(float dt)
        {

        }

        private void overUpdate(float dt)
        {

        }

        /// <summary>
        /// Grows the trash button to 1.3 times its size in 1/30 s; stopTrashAnimation returns it to
        /// normal size in the same time.
        /// </summary>
        public void startTrashAnimation()
        {
            trashBtn.TweenScale(Vector2.one * 1.3f, 1f / 30f);
        }

        public void stopTrashAnimation()
        {
            trashBtn.TweenScale(Vector2.one, 1f / 30f);
        }

        /// <summary>
        /// _uiCounts must be created before any update* call, since addUpdateUI writes into it.
        /// Every section is then marked dirty, so the first frame's late pass draws the whole
        /// screen; the event section is marked only in event mode.
        /// </summary>
        private void startUI()
        {
            Global.Instance.UpdaateLoadingNodeView();

            _gemResourceNode = gemResourceNode as CommonUI.ResourceNode;
            GoldShowString = Common.LocalizedStringForKey("$ {0}");

            _uiCounts = new Dictionary<int, int>();
            startChefUI();
            startRightBtnUI();

            updateResourceGoldUI();
            updateResourceGemUI();
            updateOutputUI();
            updateLvUI();
            updateChefUI();
            updateCollectUI();
            updateRightButtonUI();
            updateSpeedButtonUI();
            updateEventUI();
            // When the current event is unlocked and is being played, the reward popup is queued.
            if (mainData.currentEventData.status == EventStatus.Unlock && mainData.currentEventData.isEvent)
            {
                SingletonData<PopupManager>.Instance.AddPopupOption(PopupNodeOption.EventShowReward);
            }
        }

        private void stopUI()
        {
            _unlockChefDatas = null;
        }

        /// <summary>
        /// Set of dirty UI sections keyed by EduUI id. The value is always 1, so it only records
        /// presence.
        /// </summary>
        private Dictionary<int, int> _uiCounts;
        /// <summary>
        /// Each marked section is redrawn once, in the dictionary's enumeration order, and then all
        /// marks are cleared. An empty set returns early.
        /// </summary>
        private void lateUpdateUI(float dt)
        {
            if (_uiCounts.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<int, int> kv in _uiCounts)
            {
                switch (kv.Key)
                {
                    case EduUI.Output:
                        lateUpdateOutputUI();
                        break;
                    case EduUI.ResourceGem:
                        lateUpdateResourceGemUI();
                        break;
                    case EduUI.ResourceGold:
                        lateUpdateResourceGoldUI();
                        break;
                    case EduUI.BuyButton:
                        lateUpdateBuyButtonUI();
                        break;
                    case EduUI.Lv:
                        lateUpdateLvUI();
                        break;
                    case EduUI.Chef:
                        lateUpdateChefUI();
                        break;
                    case EduUI.RightButton:
                        lateUpdateRightButtonUI();
                        break;
                    case EduUI.SpeedButton:
                        lateUpdateSpeedButtonUI();
                        break;
                    case EduUI.Event:
                        lateUpdateEventUI();
                        break;
                    case EduUI.Collect:
                        lateUpdateCollectUI();
                        break;
                }
            }
            _uiCounts.Clear();
        }

        /// <summary>
        /// Uses the indexer instead of Add, so marking the same section twice in a frame does not
        /// throw.
        /// </summary>
        private void addUpdateUI(int ui)
        {
            _uiCounts[ui] = 1;
        }

        public void updateOutputUI()
        {
            addUpdateUI(EduUI.Output);
        }

        /// <summary>
        /// The buy button is marked with gold because its affordable state compares the food price
        /// with total gold.
        /// </summary>
        public void updateResourceGoldUI()
        {
            addUpdateUI(EduUI.ResourceGold);
            updateBuyButtonUI();
        }

        public void updateResourceGemUI()
        {
            addUpdateUI(EduUI.ResourceGem);
        }

        public void updateBuyButtonUI()
        {
            addUpdateUI(EduUI.BuyButton);
        }

        public void updateLvUI()
        {
            addUpdateUI(EduUI.Lv);
        }

        public void updateChefUI()
        {
            addUpdateUI(EduUI.Chef);
        }

        public void updateCollectUI()
        {
            addUpdateUI(EduUI.Collect);
        }

        public void updateRightButtonUI()
        {
            addUpdateUI(EduUI.RightButton);
        }

        public void updateSpeedButtonUI()
        {
            addUpdateUI(EduUI.SpeedButton);
        }

        /// <summary>
        /// Outside event mode the event section is never marked, so lateUpdateEventUI only runs for
        /// events.
        /// </summary>
        public void updateEventUI()
        {
            if (mainData.currentEventData.isEvent)
            {
                addUpdateUI(EduUI.Event);
            }
        }

        /// <summary>
        /// Shows output as "value/unit", using the localized seconds unit. Outside event mode the
        /// value is also stored on FoodDataHandler. The boost indicator switches to index 1 while
        /// either the speedup or the gourmet multiplier is unexpired. The circle label shows
        /// current and maximum circles, for example "3/10".
        /// </summary>
        public void lateUpdateOutputUI()
        {
            double output = mainData.getAllFoodOutput() * mainData.multipleSpeed;
            string value = ObjectConvert.toMPString(output);
            userLevelNode.outputGoldLabel.text = string.Format("{0}/{1}", value, ConfigHandler<LocalizableDataHandler>.Instance.TimeUnitS);

            if (!mainData.currentEventData.isEvent)
            {
                DataHandler<FoodDataHandler>.Instance.mainSceneOutput = value;
            }

            bool speedUpStatus = false;
            if (!mainData.speedupMultipleData.isExpired
                || !mainData.gourmetMultipleData.isExpired)
            {
                speedUpStatus = true;
            }
            userLevelNode.aniStatus.selectedIndex = speedUpStatus ? 1 : 0;

            _currentCircleCount = mainData.getFoodCircleCount();
            _maxCircleCount = mainData.maxCircle;
            tableNode.startNode.circleLabel.text = string.Format("{0}/{1}", _currentCircleCount, _maxCircleCount);
        }

        public void lateUpdateResourceGemUI()
        {
            startGemLabelAnimation();
        }

        public void lateUpdateResourceGoldUI()
        {
            startGoldLabelAnimation();
        }

        /// <summary>
        /// The button shows the current food's icon and price. The affordable state is index 0 only
        /// when the price is strictly below total gold, so a price of 100 with exactly 100 gold
        /// selects index 1.
        /// </summary>
        public void lateUpdateBuyButtonUI()
        {
            int id = mainData.currentBuyId;
            double gold = mainData.getFoodCost(id);

            double count = mainData.getTotalGold;
            FoodUIData uiData = mainData.getFoodUIData(id);

            quickBuyButton.iconNode.icon.url = uiData.objectConfig.FullUrl;
            quickBuyButton.canBuyStatus.selectedIndex = gold < count ? 0 : 1;
            quickBuyButton.countLabel.text = ObjectConvert.toMPString(gold);
        }

        /// <summary>
        /// The bar value is a percentage of the experience needed for the current level. For
        /// example, 30 exp out of 120 needed gives 25.
        /// </summary>
        public void lateUpdateLvUI()
        {
            GameUserData userData = mainData.userData;
            userLevelNode.levelLabel.text = userData.userLevel.ToString();
            userLevelNode.expBar.value = 100.0f * userData.exp / mainData.getNeedExp(userData.userLevel);
        }

        /// <summary>
        /// Shows the handbook tip when the model reports a collection reward to claim.
        /// </summary>
        public void lateUpdateCollectUI()
        {
            handbookBtn.HadTips(mainData.hasClaimFoodCollectReward());
        }

        public void lateUpdateSpeedButtonUI()
        {
            tableNode.speedBtn.UpdateData();
        }

        /// <summary>
        /// The event button shows the current event's icon and its progress text.
        /// </summary>
        public void lateUpdateEventUI()
        {
            userLevelNode.eventBtn.icon = mainData.currentEventData.uiData.objectConfig.FullUrl;
            userLevelNode.eventBtn.text = mainData.currentEventData.uiData.simpleCompleteProgressString;
        }
        #endregion

        #region [Unit]
        public UnitManager unitMgr { get; private set; }

        /// <summary>
        /// The model checks plate unlock status only after the unit manager exists, because
        /// onUnlockPlateDataEvent looks up unitMgr.plates.
        /// </summary>
        private void startUnit()
        {
            unitMgr = new UnitManager();
            unitMgr.mainNode = this;
            unitMgr.preloadUnit();
            mainData.checkUnlockPlateStatus();
        }

        private void stopUnit()
        {
            unitMgr.stop();
        }
        #endregion

        /// <summary>
        /// Filled by ConstructFromXML from the component's controller and children by index.
        /// </summary>
        public Controller eventType;
        public TableNode tableNode;
        public GButton testButton;
        public UserLevelNode userLevelNode;
        public GButton trashBtn;
        public HandbookBtn handbookBtn;
        public WorldMapBtn worldMapBtn;
        public GButton settingBtn;
        public GLabel gemResourceNode;
        public GList gastronomeList;
        public GList gastronomeList1;
        public GList rightBtnList;
        public GList gastronomeList2;
        public GGraph gourmetGoldSaNode1;
        public GGraph gourmetGoldSaNode2;
        public GButton backButton;
        public GGraph guideNode;
        public GGraph worldMapGuideNode;

        public static EducationNode CreateInstance()
        {
            // Builds the component from the "EducationUI" package, which runs ConstructFromXML and
            // ConstructFromResource, and so Awake.
            return (EducationNode)UIPackage.CreateObject("EducationUI", "EducationNode");
        }

        /// <summary>
        /// Child indices 0 to 16 must match the order in the package layout; a direct cast throws
        /// if a child has a different type.
        /// </summary>
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            eventType = GetControllerAt(0);
            tableNode = (TableNode)GetChildAt(0);
            testButton = (GButton)GetChildAt(1);
            userLevelNode = (UserLevelNode)GetChildAt(2);
            trashBtn = (GButton)GetChildAt(3);
            handbookBtn = (HandbookBtn)GetChildAt(4);
            worldMapBtn = (WorldMapBtn)GetChildAt(5);
            settingBtn = (GButton)GetChildAt(6);
            gemResourceNode = (GLabel)GetChildAt(7);
            gastronomeList = (GList)GetChildAt(8);
            gastronomeList1 = (GList)GetChildAt(9);
            rightBtnList = (GList)GetChildAt(10);
            gastronomeList2 = (GList)GetChildAt(11);
            gourmetGoldSaNode1 = (GGraph)GetChildAt(12);
            gourmetGoldSaNode2 = (GGraph)GetChildAt(13);
            backButton = (GButton)GetChildAt(14);
            guideNode = (GGraph)GetChildAt(15);
            worldMapGuideNode = (GGraph)GetChildAt(16);
        }
    }
}
