/*
 * Runs the guide overlay, built from five children fetched by position: a dimmed background mask
 * with a cut-out window, a touch mask whose window marks the tappable area, a gesture arrow, a
 * swipe effect and an NPC dialog. Awake hooks the touch mask so that taps become notifications
 * and, while TouchStatus is Block, are stopped before reaching anything beneath.
 * SetBackgroundVisible puts every child back to a known starting state. PointToTarget then sizes
 * both windows and places the arrow over a target. PlayGesturesNode or RunMoveAnimation animate
 * the arrow, and the NPC dialog is filled and shown through ReloadNPCDialogText and the
 * show-in/out calls.
 */
using System;
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using GameLib.Audio;
using DG.Tweening;

namespace GuideUI
{
    public class GuideNodeLayer : GComponent
    {
		public const string URL = "ui://8zd6mgzzqu4x5";
		public const int MaskRenderQueue = 20;

        #region Define And Init
        
        public string PackageName;
		public string ResourceName;

		/// <summary>
		/// Tested on every touch-begin captured on the touch mask; only the Block value is checked
		/// here, and Awake starts it at Block.
		/// </summary>
		public GuideNodeLayerTouchStatus TouchStatus;

		public GuideBgMaskNode bgGuideNode;

		public GuideMaskNode touchGuideNode;

		public GuideGesturesNode guideGesture;
		public GesturesEffectNode gestureEffectNode; //滑动提示效果

		public NpcDialogNode npcDialogNode; //npc框

		public static GuideNodeLayer CreateInstance()
		{
			return (GuideNodeLayer)UIPackage.CreateObject("GuideUI", "GuideNodeLayer");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			// Children are taken by index, so the first five children of the package layout must
			// be in exactly this order; a reordered layout makes these explicit casts throw
			// InvalidCastException.
			bgGuideNode = (GuideBgMaskNode)this.GetChildAt(0);
			touchGuideNode = (GuideMaskNode)this.GetChildAt(1);
			guideGesture = (GuideGesturesNode)this.GetChildAt(2);
			gestureEffectNode = (GesturesEffectNode)this.GetChildAt(3);
			npcDialogNode = (NpcDialogNode)this.GetChildAt(4);
		}

		public override void ConstructFromResource()
		{
            base.ConstructFromResource();
            // Awake must follow the base call, because it uses guideGesture and touchGuideNode,
            // which exist only once the children have been built and bound.
            this.Awake();
		}

        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        }
        #endregion

        #region Event Callback
        void Awake()
        {
            TouchStatus = GuideNodeLayerTouchStatus.Block;
            this.guideGesture.layerNode = this;
            this.touchGuideNode.onClick.Add(TouchMaskEvent);
            // AddCapture puts this handler in the capture phase of touch-begin, ahead of bubbling
            // listeners, so its StopPropagation can keep the touch from going further.
            this.touchGuideNode.onTouchBegin.AddCapture(TouchMaskEventCapture);
        }

        private void OnDestroy()
        {
        }
        #endregion

        /// <summary>
        /// 重置引导层
        /// </summary>
        public void ResetGuideLayer(bool hadBg = false, bool setSize = false)
        {
            // Forwards to SetBackgroundVisible; hadBg picks background alpha 1 or 0, and setSize
            // picks a collapsed or full-height background window.
            SetBackgroundVisible(hadBg, setSize);
        }

        /// <summary>
        /// 遮罩层触碰事件
        /// </summary>
        private void TouchMaskEvent()
        {
            Common.Log("TouchMaskEvent");
            NotificationCenter.Default.Post("TouchGuideLayerMaskNotification", null, this, false);
        } 

        private void TouchMaskEventCapture(EventContext context)
        {

            Common.Log("TouchMaskEventCapture");
            // Only Block stops the touch; any other status lets it carry on and posts nothing from
            // here.
            if (this.TouchStatus == GuideNodeLayerTouchStatus.Block) //阻挡点击
            {
                Common.Log("TouchMaskEventCapture Block");
                context.StopPropagation();
                // A separate notification from the click one, so listeners can tell a blocked
                // touch from a tap on the mask.
                NotificationCenter.Default.Post("GuideStepInTouchBlockButtonNotification", null, this, false);
            }
        }

        /// <summary>
        /// 获得NPC框的引用
        /// </summary>
        /// <returns></returns>
        public NpcDialogNode GetNpcDialogNode()
        {
            return npcDialogNode;
        }

        /// <summary>
        /// 替换NPC框文本和图标
        /// </summary>
        /// <param name="text"></param>
        /// <param name="location"></param>
        public void ReloadNPCDialogText(string text, string location)
        {
            npcDialogNode.visible = true;
            // text is used as a localization key; location is not read here.
            var configStr = Common.LocalizedStringForKey(text);

            // Each icon key found in the localized string is replaced by its value as a string;
            // Replace swaps every occurrence, and keys run in dictionary order, so a value that
            // contains a later key gets that key replaced too.
            foreach (var iconDictItem in DataHandler<GuideDataHandler>.Instance.IconDictionary)
            {
                int index = configStr.IndexOf(iconDictItem.Key);
                if (index > -1)
                {
                    configStr = configStr.Replace(iconDictItem.Key, ObjectConvert.toString(iconDictItem.Value));
                }
            }
            npcDialogNode.npcTextNode.npcLabel.text = configStr;
        }

        /// <summary>
        /// 准备弹出NPC框
        /// </summary>
        /// <param name="location"></param>
        public void NPCDialogAnimationPrepare(string location)
        {
        }

        /// <summary>
        /// 开启手势动画显示
        /// </summary>
        public void PlayGesturesNode(string type = "left", bool hadGestures = true, bool hadEffect = false)
        {
            // An unrecognised type plays no direction animation, but the flags below are still set
            // and the arrow is still started.
            if (type == "left")
            {
                this.guideGesture.PlayLeftAnimation();
            }
            else if (type == "right")
            {
                this.guideGesture.PlayRightAnimation();
            }
            else if (type == "top")
            {
                this.guideGesture.PlayTopAnimation();
            }
            else if (type == "down")
            {
                this.guideGesture.PlayDownAnimation();
            }
            else if (type == "leftOblique")
            {
                this.guideGesture.PlayLeftObliqueAnimation();
            }

            this.guideGesture.HadGestures = hadGestures;
            this.guideGesture.HadEffect = hadEffect;
            // The swipe effect starts hidden here; RunMoveAnimation is where it is made visible.
            this.gestureEffectNode.visible = false;
            RunGuideGestureAnimation();
        } 

        /// <summary>
        /// 镂空底框状态改变
        /// </summary>
        /// <param name="visible"></param>
        /// <param name="setSize"></param>
        public void SetBackgroundVisible(bool visible, bool setSize = false)
        {
            /***------------警告------------***/
            /***此处顺序容易打乱动画逻辑，最好不要修改***/
            /***------------警告------------***/

            this.visible = true;
            this.touchable = true;
            npcDialogNode.ResetView();

            // Only the background alpha depends on visible; the touch mask stays at alpha 0 in
            // both branches, so it is never seen but is left visible and touchable to catch taps.
            if (visible)
            {
                this.bgGuideNode.alpha = 1;
                this.touchGuideNode.alpha = 0;
            }
            else
            {
                this.bgGuideNode.alpha = 0;
                this.touchGuideNode.alpha = 0;
            }
            this.touchGuideNode.visible = true;
            this.touchGuideNode.touchable = true;
            this.npcDialogNode.visible = false;
            // The touch window collapses to zero at the origin until PointToTarget sizes it over a
            // new area.
            this.touchGuideNode.window.size = Vector2.zero;
            this.touchGuideNode.window.xy = Vector2.zero;
            // Actions on the background window are stopped before its size and position are set
            // below.
            FairyGUIAction.stopAllActions(this.bgGuideNode.window, true);
            // setSize collapses the background window to nothing; otherwise it becomes a square as
            // tall as the node, e.g. height 1334 gives 1334x1334, then the next line centers it in
            // the node.
            if(setSize)
            {
                this.bgGuideNode.window.size = Vector2.zero;
            }
            else
            {
                this.bgGuideNode.window.size = new Vector2(this.bgGuideNode.height, this.bgGuideNode.height);
            }

            this.bgGuideNode.window.xy = new Vector2(this.bgGuideNode.width / 2, this.bgGuideNode.height / 2);
            this.guideGesture.gesturesNode.rotation = 0;
            this.guideGesture.HadEffect = false;
            this.guideGesture.HadGestures = false;
            this.gestureEffectNode.visible = false;
            // The arrow animation and any actions on the arrow, including a loop started by
            // RunMoveAnimation, are stopped, so the layer is left still.
            this.guideGesture.PlayStopAni();
            FairyGUIAction.stopAllActions(this.guideGesture, false);
        } 

        /// <summary>
        /// 刷新镂空区域视图
        /// </summary>
        /// <param name="targetObj"></param>
        /// <param name="areaObj"></param>
        /// <param name="bgAreaObj"></param>
        /// <param name="hadAni"></param>
        public void PointToTarget(GObject targetObj, GObject areaObj, GObject bgAreaObj, bool hadAni)
        {
            // Only the target is checked for null; areaObj and bgAreaObj must be set, and
            // bgAreaObj must have a parent.
            if(targetObj == null)
            {
                return;
            }
            this.guideGesture.xy = GetTargetXY(targetObj);
            // The effect node sits half the arrow's size up and left of the arrow, e.g. an arrow
            // at (300,400) of size (100,80) puts it at (250,360).
            this.gestureEffectNode.xy = this.guideGesture.xy - this.guideGesture.size * 0.5f;

            //绑定遮罩层坐标
            float pivottX = 0;
            float pivotY = 0;
            // With pivot-as-anchor the area's x/y mark its pivot, so this offset moves the window
            // back to the top-left corner, e.g. width 200 with pivotX 0.5 gives -100.
            if (areaObj.pivotAsAnchor)
            {
                pivottX = areaObj.width * -areaObj.pivotX;
                pivotY = areaObj.height * -areaObj.pivotY;
            }
            Rect areaRect = Rect.zero;
            // x/y are in the parent's space, so the rect goes through the parent to GRoot and then
            // into the touch mask's space; an unparented area is transformed through itself.
            if (areaObj.parent == null)
            {
                areaRect = areaObj.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
            }
            else
            {
                areaRect = areaObj.parent.TransformRect(new Rect(areaObj.x, areaObj.y, areaObj.actualWidth, areaObj.actualHeight), GRoot.inst);
            }     
            areaRect = GRoot.inst.TransformRect(areaRect, this.touchGuideNode);
            var touchGuideWindow = this.touchGuideNode.window;
            touchGuideWindow.size = areaRect.size;
            touchGuideWindow.xy = new Vector2(areaRect.position.x + pivottX, areaRect.position.y + pivotY);

            //绑定底框坐标
            Vector2 bgPoint = bgAreaObj.parent.TransformPoint(bgAreaObj.xy, this.bgGuideNode);
            // The background window is placed by its center, as the node-center default in
            // SetBackgroundVisible shows; when xy is the top-left corner, half the size is added
            // to reach the center.
            if (!bgAreaObj.pivotAsAnchor)
            {
                bgPoint += bgAreaObj.size * 0.5f;
            }

            // Without animation the window snaps to the area; with it, the window starts as a
            // node-height square at the node center and moves and resizes to the area over 1
            // second.
            if (!hadAni)
            {
                var bgGuideWindow = this.bgGuideNode.window;
                bgGuideWindow.size = bgAreaObj.size;
                bgGuideWindow.xy = bgPoint;
            }
            else
            {
                var bgGuideWindow = this.bgGuideNode.window;
                // The touch window stays touchable while the tween runs and is made untouchable
                // only when the resize completes.
                this.touchGuideNode.window.touchable = true;
                bgGuideWindow.size = new Vector2(this.bgGuideNode.size.y, this.bgGuideNode.size.y);
                bgGuideWindow.xy = new Vector2(this.bgGuideNode.size.x / 2, this.bgGuideNode.size.y / 2);
                bgGuideWindow.TweenMove(bgPoint, 1);
                bgGuideWindow.TweenResize(bgAreaObj.size, 1).OnComplete((tweener) =>
                {
                    this.touchGuideNode.visible = true;
                    this.touchGuideNode.window.touchable = false;
                    return;
                });
            }
        }

        public void PlayShowInAnimation(PlayCompleteCallback onComplete)
        {
            this.npcDialogNode.PlayShowInAni(onComplete);
        }

        public void PlayShowOutAnimation(string location, PlayCompleteCallback onComplete)
        {
            this.npcDialogNode.PlayShowOutAni(onComplete);
        }

        //获得箭头坐标
        public Vector2 GetTargetXY(GObject targetObj)
        {
            Vector2 targetXY = Vector2.zero;
            // The point starts in the target's own space: its center for every type but Down, and
            // (-width/2, -height) for Down. Pivot-as-anchor subtracts the pivot offset, e.g. width
            // 100 with pivotX 0.5 turns center x 50 into 0. The point then goes through GRoot into
            // this layer.
            if (this.guideGesture.gesturesType != GesturesType.Down)
            {
                float positionX = targetObj.width * 0.5f;
                float positionY = targetObj.height * 0.5f;
                if (targetObj.pivotAsAnchor)
                {
                    positionX -= targetObj.pivotX * targetObj.width;
                    positionY -= targetObj.pivotY * targetObj.height;
                }
                targetXY = new Vector2(positionX, positionY);
                targetXY = targetObj.TransformPoint(targetXY, GRoot.inst);
                targetXY = GRoot.inst.TransformPoint(targetXY, this);
            }
            else if (this.guideGesture.gesturesType == GesturesType.Down)
            {
                float positionX = targetObj.width * -0.5f;
                float positionY = targetObj.height * -1;
                if (targetObj.pivotAsAnchor)
                {
                    positionX -= targetObj.pivotX * targetObj.width;
                    positionY -= targetObj.pivotY * targetObj.height;
                }
                targetXY = new Vector2(positionX, positionY);
                targetXY = targetObj.TransformPoint(targetXY, GRoot.inst);
                targetXY = GRoot.inst.TransformPoint(targetXY, this);
            }
            return targetXY;
        }

        //播放箭头移动动画
        public void RunMoveAnimation(GObject targetObj)
        {
            // The arrow's own animation is stopped, and then a sequence moves it to the target
            // over 1.5 seconds, snaps it back and fires MoveEffectEvent again. SetLoops(-1)
            // repeats this without end until actions on guideGesture are stopped, as
            // SetBackgroundVisible does.
            var newXY = GetTargetXY(targetObj);
            var originXY = this.guideGesture.xy;
            this.gestureEffectNode.visible = true;
            this.guideGesture.HadEffect = false;
            this.guideGesture.gesturesNode.ani.Stop();
            this.guideGesture.gesturesNode.aniStatus.selectedIndex = 0;
            this.guideGesture.MoveEffectEvent();
            Sequence seq = FairyGUIAction.CreateSequence(this.guideGesture, true);
            seq.Append(GObjectConvert.DoTweenMove(this.guideGesture, newXY, 1.5f / 1f));
            seq.AppendCallback(() =>
            {
                this.guideGesture.xy = originXY;
                this.guideGesture.MoveEffectEvent();
                return;
            });
            seq.SetLoops(-1);
        }

        //播放箭头动画
        public void RunGuideGestureAnimation()
        {
            this.guideGesture.PlayAnimation();
        }
    }
}
