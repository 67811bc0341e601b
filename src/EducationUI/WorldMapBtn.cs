/*
 * A world map button that shows the last unlocked event's icon and name. awake saves tipGraph's
 * position, starts a looping "ui2" tip skeleton and hides it. ReloadView asks the main data for
 * the last unlocked event, shows the tip for a real event whose status is not Close, and copies
 * that event's icon URL and name into iconNode. SetAlpha fades the button and moves the tip far
 * away at zero alpha.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using NotificationCenter = GameLib.NotificationCenter.NotificationCenter;
using NotificationDelegate = GameLib.NotificationCenter.NotificationDelegate;
using NotificationMessage = GameLib.NotificationCenter.NotificationMessage;
using Spine;
using Spine.Unity;

namespace EducationUI
{
    /// <summary>
    /// World map button.
    /// </summary>
    public class WorldMapBtn : GButton
    {

        public const string URL = "ui://i5c3g3lsl6xwtadive";
        /// <summary>
        /// The last event read by ReloadView, kept public for callers.
        /// </summary>
        public EventData eventData;

        Vector2 _tipGraphXY;

        public Controller activateStatus;
        public EduCommonBtn bg;
        public GLabel iconNode;
        public GGraph tipGraph;

        #region unity base

        override public void ConstructFromResource()
        {
            base.ConstructFromResource();

            awake();
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            activateStatus = GetControllerAt(0);
            bg = (EduCommonBtn)GetChildAt(0);
            iconNode = (GLabel)GetChildAt(1);
            tipGraph = (GGraph)GetChildAt(2);
        }

        public override void Dispose()
        {
            onDestroy();

            base.Dispose();
        }

        #endregion

        public static WorldMapBtn CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "WorldMapBtn") as WorldMapBtn;
        }

        #region private

        private void awake()
        {
            _tipGraphXY = tipGraph.xy;

            SkeletonAnimation tipsSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_414", 2f, tipGraph);

            tipsSa.setAnimation("ui2", true);

            HadTips(false);
        }

		/// <summary>
		/// 有提示
		/// </summary>
		void HadTips(bool hadTips)
		{
			tipGraph.visible = hadTips;
			// Page 1 means the tip is shown and page 0 means it is hidden.
			activateStatus.selectedIndex = hadTips ? 1 : 0;
		}

        public void ReloadView()
        {

            eventData = EducationNode.Instance.mainData.GetLastUnlockEventData();

            // When there is no real event, the tip is turned off and the icon and name keep their
            // earlier values.
            if (!eventData.isEvent)
            {
                HadTips(false);
                return;
            }

            // The tip shows for any status other than Close.
            HadTips(eventData.status != EventStatus.Close);

            this.iconNode.icon = eventData.uiData.objectConfig.FullUrl;
            this.iconNode.text = eventData.uiData.name;
        }

        /// <summary>
        /// 设置透明度
        /// </summary>
        public void SetAlpha(float alpha)
        {
            this.alpha = alpha;

            if (this.alpha == 0)
            {
                // At zero alpha the tip's position is scaled far away; any other alpha restores
                // the saved position.
                tipGraph.xy = _tipGraphXY * 10000f;
            }
            else
            {
                tipGraph.xy = _tipGraphXY;
            }
        }

        private void onDestroy()
        {

        }

        #endregion
    }
}
