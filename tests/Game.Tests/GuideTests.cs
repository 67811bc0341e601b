using System.Linq;
using EducationUI;
using FairyGUI;
using GuideUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GuideTests
    {
        /// <summary>
        /// The guide layer is read again on each use, so helpers stay valid across restarts of the
        /// game.
        /// </summary>
        private static GuideNodeLayer Layer { get { return Global.Instance.GuideLayer; } }

        private static GuideData Current { get { return DataHandler<GuideDataHandler>.Instance.CurrentGuideData; } }

        private static IPopupWindow Window(string resourceName)
        {
            return SingletonData<PopupManager>.Instance.GetWindow(resourceName);
        }

        // The dimmed screen shows the chef's line; the player taps it away.
        private static void Says(string text)
        {
            // An alpha of 1 means the screen is fully dimmed while the chef speaks.
            Assert.Equal(1, Layer.bgGuideNode.alpha);
            Assert.True(Layer.npcDialogNode.visible);
            Assert.Equal(text, Layer.npcDialogNode.npcTextNode.npcLabel.text);
            // Each line is dismissed by a tap on the layer's touch node, not on any control.
            Click(Layer.touchGuideNode);
        }

        // The guide layer's hole frames the control and its hand points at the control's centre (or swipes from it).
        private static T At<T>(T target, GObject area = null) where T : GObject
        {
            // The control and the hole are both measured in GRoot coordinates, so they compare in
            // one space.
            Rect r = target.TransformRect(new Rect(0, 0, target.width, target.height), GRoot.inst);
            // The hole may frame a wider area, such as the whole node, while the hand still points
            // at the target.
            area = area ?? target;
            Rect a = area.TransformRect(new Rect(0, 0, area.width, area.height), GRoot.inst);
            GGraph w = Layer.touchGuideNode.window;
            // The hole's rect is local to the touch node, so it is transformed from that node.
            Rect hole = Layer.touchGuideNode.TransformRect(new Rect(w.x, w.y, w.width, w.height), GRoot.inst);
            // While the gesture effect shows, the hand is taken as the target's centre; otherwise
            // it is read from the gesture node.
            Vector2 hand = Layer.gestureEffectNode.visible ? r.position + r.size * 0.5f : Layer.TransformPoint(Layer.guideGesture.xy, GRoot.inst);
            // This is one array comparison, so a failure shows all six values together.
            Assert.Equal(new[] { a.x, a.y, a.width, a.height, r.x + r.width / 2, r.y + r.height / 2 },
                new[] { hole.x, hole.y, hole.width, hole.height, hand.x, hand.y });
            Assert.True(Layer.guideGesture.gesturesNode.visible);
            return target;
        }

        // A touch (which restarts the idle hints' timers), then the click or drag.
        private static void Drag(GObject food, Vector2 to)
        {
            Stage.inst.onTouchBegin.Call();
            food.onDragStart.Call();
            food.xy = to;
            food.onDragEnd.Call();
            // Half a second lets the guide advance to its next step before the caller looks.
            Game.Run(0.5f);
        }

        private static void Click(GObject button)
        {
            Stage.inst.onTouchBegin.Call();
            button.onClick.Call();
            Game.Run(0.5f);
        }

        private static Vector2 Kitchen(EducationNode node)
        {
            GGraph area = node.tableNode.checkCircleGraph;
            // This is the check circle's centre in the cutting board's coordinates, where dish
            // positions live.
            return area.parent.TransformPoint(area.xy + area.size * 0.5f, node.tableNode.cuttingBoardNode);
        }

        // The resting dishes of this id.
        private static Food[] Dishes(EducationNode node, int id)
        {
            return node.unitMgr.foods.Where(f => f.foodData.id == id && f.foodStatus == 2).ToArray();
        }

        // A reward's dishes (the dishes 1 binned first to make room), tapped to end their preparation.
        private static void Reward(EducationNode node, params int[] ids)
        {
            foreach (Food f in Dishes(node, 1))
                Drag(f.node, node.trashBtn.parent.TransformPoint(node.trashBtn.xy + node.trashBtn.size * 0.5f, f.node.parent));
            foreach (int id in ids)
                node.unitMgr.createFoodByReward(id);
            Game.Run(0.5f);
            // The covered dishes are copied first, because each tap changes their status during
            // the loop.
            foreach (Unit f in node.unitMgr.foods.Where(f => f.foodStatus == 1).ToArray())
                Click(f.node);
        }

        // Guide 1 from a new save, played through the controls it points at.
        private static void PlayGuide1(EducationNode node)
        {
            Game.Run(0.5f);
            Assert.Equal(1, Current.GuideConfig.Id);
            // Shop and world map stay hidden for guide 1 and appear once it ends.
            Assert.False(node.tableNode.shopBtn.visible || node.worldMapBtn.visible);
            Says("Welcome, chef! This restaurant is yours now.");
            Says("Let's cook our first dishes!");
            // a hand that comes from the left (the layer's default) points at the control too
            ((NPCGuideStep)Current.GuideConfig.GuideCurrentStep).SetGestures(node.quickBuyButton, node.quickBuyButton, node.tableNode.quickBuyGuideNode, "left");
            // Two quick-buys give the two dishes 1 that the merge below needs.
            Click(At(node.quickBuyButton));
            Click(At(node.quickBuyButton));
            Unit[] foods = node.unitMgr.foods;
            Assert.Equal(2, foods.Length);
            // Dropping the second dish on the first merges them into one dish 2.
            Drag(At(foods[1].node), foods[0].node.xy);
            // The new-dish window opens for the first dish 2, and the guide waits for it to close.
            Click(At(((MergeFoodUI.MergeFoodMainNode)Window("MergeFoodMainNode").MainNode).closeButton));
            Food dish = node.unitMgr.foods.Single();
            Assert.Equal(2, dish.foodData.id);
            Drag(At(dish.node), Kitchen(node));
            // Status 3 means the dish has been sent out from the check circle.
            Assert.Equal(3, dish.foodStatus);
            // A tap brings the dish back to its plate.
            Click(At(dish.node));
            Game.Run(1);    // the guide gives a second dish 2, which a tap unwraps
            Click(At(node.unitMgr.foods[1].node));
            Says("Well done! Merge dishes to discover new recipes and earn more gold.");
        }

        [Fact]
        public void GuideOneIsPlayedThroughItsControlsAndStaysFinished()
        {
            EducationNode node = Game.Start();
            PlayGuide1(node);

            Assert.Null(Current);
            Assert.False(Layer.visible);
            // When the guide ends, control returns to the player.
            Assert.Equal(GlobalControlType.User, Global.Instance.controlType);
            Assert.True(node.tableNode.shopBtn.visible && node.worldMapBtn.visible);
            Assert.Equal(new[] { 2, 2 }, node.unitMgr.foods.Select(f => f.foodData.id));

            // The game restarts from the same save, so guide 1 must not run again.
            node = Game.Start(Application.persistentDataPath);

            Assert.True(DataHandler<GuideDataHandler>.Instance.GetGuideComplete(1));
            Assert.Null(Current);
            Assert.False(Layer.visible);
            Assert.True(node.tableNode.shopBtn.visible);

            // a trigger or step that guide data names and the game lacks (or that is of the other kind) is logged and left out
            GuideConfig speedUp = DataHandler<GuideDataHandler>.Instance.GetGuideInstanceData(3).GuideConfig;
            Assert.Null(GuideObjectFactory.NewGuideTrigger("NoSuchTrigger", speedUp));
            Assert.Null(GuideObjectFactory.NewGuideTrigger("NPCDialogueStep", speedUp));
            Assert.Null(GuideObjectFactory.NewGuideStep(new GuideStepConfig { InstanceName = "NoSuchStep" }, speedUp));
        }

        [Fact]
        public void LaterGuidesStartOnTheirTriggersAndArePlayedThrough()
        {
            EducationNode node = Game.Start();
            GuideDataHandler guides = DataHandler<GuideDataHandler>.Instance;
            PlayGuide1(node);

            // 5: after 7 s without a touch, the quick-buy hint; a tap ends it (it comes back until done 3 times)
            Game.RunUntil(() => Current != null);
            Game.Run(0.5f);
            Assert.Equal(5, Current.GuideConfig.Id);
            Click(At(node.quickBuyButton, node));
            Assert.Null(Current);
            // The completion count rises by one per tap, so the hint can come back.
            Assert.Equal(1, guides.GetGuideInstanceData(5).CompleteCount);

            // 2: the plates full, the serve hint points at the best dish
            Game.RunUntil(() => Current != null);
            Game.Run(0.5f);
            Assert.True(node.unitMgr.getPlateFull());
            Assert.Equal(2, Current.GuideConfig.Id);
            Click(At(Dishes(node, 2)[0].node, node));
            Assert.Null(Current);

            // 3: the first dish 3, back in the restaurant with a waiter free: the speed-up
            Drag(Dishes(node, 2)[0].node, Dishes(node, 2)[1].node.xy);
            Game.CloseWindows();
            Assert.Equal(3, Current.GuideConfig.Id);
            Says("Customers are waiting! Let's make the waiters faster.");
            Click(At(node.speedButton));
            PropUI.PropMainNode prop = (PropUI.PropMainNode)Window("PropMainNode").MainNode;
            Click(At(prop.mainNode.gemBtn));
            Click(At(prop.closeButton));
            Assert.True(node.mainData.multipleSpeed > 1);
            Drag(At(Dishes(node, 3)[0].node), Kitchen(node));
            Assert.True(guides.GetGuideComplete(3));

            // 4: the first dish 5 (two dishes 4 of a reward merged): hire a chef
            Reward(node, 4, 4);
            Drag(Dishes(node, 4)[0].node, Dishes(node, 4)[1].node.xy);
            Game.CloseWindows();
            Assert.Equal(4, Current.GuideConfig.Id);
            Says("A good chef brings more gold. Let's hire one!");
            Click(At(node.shopButton));
            ShopUI.ShopMainNode shop = (ShopUI.ShopMainNode)Window("ShopMainNode").MainNode;
            Click(At(shop.mainNode.epocureTapBtn));
            // The wait lets the shop switch to the chef tab before its cell is read.
            Game.Run(0.5f);
            Click(At(shop.mainNode.getChefCellNode().gemBtn));
            Assert.Contains(node.mainData.getChefDatas(), c => c.status == ChefStatus.Unlock);
            Click(At(shop.closeButton));
            Game.Run(1);
            GastronomeInfoUI.GastronomeMainNode chef = (GastronomeInfoUI.GastronomeMainNode)Window("GastronomeMainNode").MainNode;
            // Only the hole is checked on the chef window; the tap goes to its full-screen close
            // button.
            At(chef);
            Click(chef.fullScreenCloseButton);
            Click(At(node.worldMapBtn));
            Assert.True(guides.GetGuideComplete(4));
            Game.CloseWindows();

            // 6: the first dish 6 opens city 1: travel there
            Reward(node, 5);
            Drag(Dishes(node, 5)[0].node, Dishes(node, 5)[1].node.xy);
            Game.CloseWindows();
            Assert.Equal(6, Current.GuideConfig.Id);
            Says("A new city is open! Let's travel there.");
            Click(At(node.worldMapBtn));
            Game.Run(1);
            Click(At(((CommonUI.EventAlertMainNode)Window("EventAlertMainNode").MainNode).mainNode.okButton));
            Assert.True(guides.GetGuideComplete(6));
            Assert.Null(Current);
        }

        // Where the code offers it (CommonConfig.canSkipGuide, not in production), the loading screen asks once
        // whether to skip the tutorial; OK marks every guide complete.
        [Fact]
        public void TheLoadingScreenOffersToSkipTheTutorial()
        {
            // Counts distinct prompts; answered keeps one prompt from being counted on every frame
            // until it closes.
            int asked = 0;
            CommonUI.SimpleAlertWindow answered = null;
            System.Action answer = () =>
            {
                CommonUI.SimpleAlertWindow prompt = Game.Top<CommonUI.SimpleAlertWindow>();
                if (prompt != null && prompt != answered)
                {
                    asked++;
                    answered = prompt;
                    prompt.ConfirmButton.onClick.Call();
                }
            };
            // This must be set before the start, because the loading screen reads it.
            CommonConfig.canSkipGuide = true;
            Engine.onFrame += answer;
            try
            {
                Game.Start();
                Assert.Equal(1, asked);
                Assert.True(DataHandler<GuideDataHandler>.Instance.CheckAllGuideComplete());
                Assert.True(DataHandler<GuideDataHandler>.Instance.GetGuideComplete(1));
                Assert.Null(Current);
                Assert.Equal(GlobalControlType.User, Global.Instance.controlType);

                Game.Start(Application.persistentDataPath);
                // The restart on the same save asks nothing more.
                Assert.Equal(1, asked);
                Assert.Null(Current);
            }
            finally
            {
                // Static state is restored even on failure, because the tests share it and run one
                // after another.
                Engine.onFrame -= answer;
                CommonConfig.canSkipGuide = false;
            }
        }
    }
}
