/*
 * A shop button with a looping free-offer tip. awake builds the tip skeleton in tipGraph and plays
 * "ui3" when Common.IsChineseLanguage() is true or "ui1" otherwise, then hides the tip. ShowFree
 * shows or hides the tip after that.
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
	/// Shop button.
	/// </summary>
	public class ShopBtn : GButton
	{
        public const string URL = "ui://i5c3g3lsfsg3tadiv3";

        public Controller redDotStatus;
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

            redDotStatus = GetControllerAt(0);
            // Only child index 3 is bound for the tip.
            tipGraph = (GGraph)GetChildAt(3);
        }

        public override void Dispose()
        {
			onDestroy();

            base.Dispose();
        }

        #endregion

        public static ShopBtn CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "ShopBtn") as ShopBtn;
        }

        #region private

        private void awake()
        {
            SkeletonAnimation tipsSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_414", 2f, tipGraph);
			// The language is checked once in awake, so a later language change does not switch
			// the animation.
			if (Common.IsChineseLanguage())
			{
				tipsSa.setAnimation("ui3", true);
			}
			else
			{
				tipsSa.setAnimation("ui1", true);
			}
			
			tipGraph.visible = false;
        }

		/// <summary>
		/// 免费提示
		/// </summary>
		public void ShowFree(bool showFree)
		{
			// Only the visibility changes; the skeleton keeps its loop.
			tipGraph.visible = showFree;
		}

        private void onDestroy()
        {
		}

        #endregion


    }
}
