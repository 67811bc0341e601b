/*
 * Drives the NPC dialog: a text child, a graph holding a Spine skeleton, and show-in/show-out
 * transitions, all bound by index in ConstructFromXML. _isShowIn records which of the two
 * transitions ran last, so each show call plays only when it changes that state and otherwise runs
 * its callback at once. Before anything new plays, the skeleton's tracks and pose are cleared.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using GameLib.NotificationCenter;
using GameLib.Audio;
using DG.Tweening;
using Spine.Unity;

namespace GuideUI
{
    public class NpcDialogNode : GComponent
    {
		public const string URL = "ui://8zd6mgzzjzdjw";

        #region Define and Init
        private SkeletonAnimation _skeletonAnimation;
        private bool _isShowIn;

        public Controller aniStatus;

        public NPCTextNode npcTextNode;

        public GGraph npcSaNode;

        public Transition showInAni;

        public Transition showOutAni;

		public static NpcDialogNode CreateInstance()
		{
			return (NpcDialogNode)UIPackage.CreateObject("GuideUI", "NpcDialogNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			aniStatus = this.GetControllerAt(0);
			npcTextNode = (NPCTextNode)this.GetChildAt(0);
			npcSaNode = (GGraph)this.GetChildAt(1);
			showInAni = this.GetTransitionAt(0);
			showOutAni = this.GetTransitionAt(1);
		}

		public override void ConstructFromResource()
		{
            base.ConstructFromResource();
            // Awake needs the children, controller and transitions bound by the base construction
            // before it runs.
            this.Awake();
		}

        public override void Dispose()
        {
            this.OnDestroy();
            base.Dispose();
        } 
        #endregion

        #region Event Callback
        private void Awake()
        {
            this.aniStatus.selectedIndex = 1;
            this._skeletonAnimation = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_418", 2, this.npcSaNode);
            // The transitions recompute batching every frame while they play.
            showInAni.invalidateBatchingEveryFrame = true;
            showOutAni.invalidateBatchingEveryFrame = true;
            _skeletonAnimation.meshRenderer.sortingLayerName = Common.HighlightLayer;
        }

        public void ResetView()
        {
            this._skeletonAnimation.clearTracks();
            this._skeletonAnimation.skeleton.SetToSetupPose();
        }

        public void PlayShowInAni(PlayCompleteCallback onComplete)
        {
            // A repeat call does not replay; the callback runs at once and must not be null, since
            // Invoke is called on it directly.
            if (_isShowIn)
            {
                onComplete.Invoke();
                return;
            }
            _isShowIn = true;
            _skeletonAnimation.clearTracks();
            _skeletonAnimation.skeleton.SetToSetupPose();
            // Plays the skeleton's "ui1" once on track 0, alongside the show-in transition.
            this._skeletonAnimation.setAnimation("ui1", false, 0, 0);
            showInAni.Play(onComplete);
        }

        public void PlayShowOutAni(PlayCompleteCallback onComplete)
        {
            // ResetView does not touch _isShowIn, so after a reset this still returns early if the
            // dialog was never shown in.
            if (!_isShowIn)
            {
                onComplete.Invoke();
                return;
            }
            _isShowIn = false;
            _skeletonAnimation.clearTracks();
            _skeletonAnimation.skeleton.SetToSetupPose();
            this._skeletonAnimation.setAnimation("ui2", false, 0, 0);
            showOutAni.Play(onComplete);
        }

        private void OnDestroy()
        {
        }
        #endregion
    }
}
