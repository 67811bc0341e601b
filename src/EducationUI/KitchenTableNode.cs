/*
 * A kitchen pot driven by a small state machine. awake builds the pot skeleton and registers
 * potUpdate with FairyGUI's Timers so it runs every frame, and Dispose removes it. The pot*
 * methods set potStatus, whose setter picks animations and scale tweens. The timed states Cook and
 * CookReset store the animation length in _delay, and potUpdate moves them on to CookOver and
 * Prepare once that time has passed. CookOver settles into Prepare at once. The empty or full
 * animation depends on whether the main data's food circle count is zero.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using Spine;
using Spine.Unity;
using FIRAnalytics = Firebase.Analytics.FirebaseAnalytics;
using DG.Tweening;

namespace EducationUI
{
	/// <summary>
	/// 厨房节点
	/// </summary>
	public class KitchenTableNode : GComponent
	{
		SkeletonAnimation _potSa;

		/// <summary>
		/// Duration returned by setAnimation for the current one-shot animation; _currentDelay
		/// counts elapsed seconds against it.
		/// </summary>
		float _delay;
		float _currentDelay;

		public Controller eventType;
		public GLoader iconNode;
		public GGraph potGraph;

		public const string URL = "ui://i5c3g3lsixbatadivq";

		PotStatus _potStatus;
		PotStatus potStatus
		{
			get{return _potStatus;}
			set
			{
				// Setting the same state again is ignored, so repeated calls neither restart
				// animations nor reset the timer.
				if (_potStatus == value)
				{
					return;
				}

				// Kept so the CookOver branch can tell whether the pot is still enlarged from
				// CookPrepare.
				PotStatus oldStatus = _potStatus;

				_potStatus = value;

				if (_potStatus == PotStatus.Prepare)
				{
					_potSa.setAnimation(EducationNode.Instance.mainData.getFoodCircleCount() == 0 ? "empty2" : "full2", true);
				}
				else if (_potStatus == PotStatus.CookPrepare)
				{
					// Enlarges the pot to 1.2 over about 1/30 s.
					TweenScale(Vector2.one * 1.2f, 0.033333335f);
					_potSa.setAnimation(EducationNode.Instance.mainData.getFoodCircleCount() == 0 ? "empty1" : "full1", true);
				}
				else if (_potStatus == PotStatus.Cook)
				{
					// Squash and bounce: 0.9, then 1.05, then 1.0, each step 0.1 s, for 0.3 s in
					// total.
					var sequence = FairyGUIAction.CreateSequence(this, true);
					sequence.Append(GObjectConvert.DoTweenScale(this, Vector2.one * 0.9f, 0.1f));
					sequence.Append(GObjectConvert.DoTweenScale(this, Vector2.one * 1.05f, 0.1f));
					sequence.Append(GObjectConvert.DoTweenScale(this, Vector2.one * 1.0f, 0.1f));

					// One-shot "full2"; its returned length is how long potUpdate waits before
					// CookOver.
					_delay = _potSa.setAnimation("full2", false);
				}
				else if (_potStatus == PotStatus.CookOver)
				{
					// Coming straight from CookPrepare, the 1.2 scale tweens back to 1; from any
					// other state it snaps to 1.
					if(oldStatus == PotStatus.CookPrepare)
					{
						TweenScale(Vector2.one, 0.033333335f);
					}
					else
					{
						scale = Vector2.one;
					}

					// This nested set runs the Prepare branch first, so the pot ends in Prepare
					// with its idle loop, and then the outer call resets the timer.
					potStatus = PotStatus.Prepare;
				}
				else if (_potStatus == PotStatus.CookReset)
				{
					_delay = _potSa.setAnimation("full3", false);
				}

				// Every transition restarts the elapsed time.
				_currentDelay = 0f;
			}
		}

		#region unity base

		override public void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake();
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			eventType = GetControllerAt(0);
			iconNode = (GLoader)GetChildAt(0);
			potGraph = (GGraph)GetChildAt(1);
		}

		public override void Dispose()
		{
			onDestroy();

			base.Dispose();
		}

		#endregion

		public static KitchenTableNode CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "KitchenTableNode") as KitchenTableNode;
		}

		#region private

		private void awake()
		{
			_potSa = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_413", 2f, potGraph);

			Timers.inst.AddUpdate(potUpdate);
		}

		private void onDestroy()
		{
			Timers.inst.Remove(potUpdate);
		}

		private void potUpdate(object param = null)
		{
			float deltaTime = Time.deltaTime;

			if (_potStatus == PotStatus.Cook)
			{
				_currentDelay += deltaTime;
				// Example: with _delay 1.5, Cook ends once the frame times add up to 1.5 s, then
				// passes through CookOver into Prepare.
				if (_currentDelay >= _delay)
				{
					potStatus = PotStatus.CookOver;
				}
			}
			else if (_potStatus == PotStatus.CookReset)
			{
				_currentDelay += deltaTime;
				if (_currentDelay >= _delay)
				{
					potStatus = PotStatus.Prepare;
				}
			}
		}

		public void potPrepare()
		{
			potStatus = PotStatus.Prepare;
		}

		public void potCookPrepare()
		{
			potStatus = PotStatus.CookPrepare;
		}

		public void potCook()
		{
			potStatus = PotStatus.Cook;
		}

		public void potCookOver()
		{
			potStatus = PotStatus.CookOver;
		}

		public void potCookReset()
		{
			// Reset only starts from idle Prepare; calls made mid-cook are ignored.
			if (_potStatus == PotStatus.Prepare)
			{
				potStatus = PotStatus.CookReset;
			}
		}

		#endregion

		#region public

		public void potReset()
		{
			// Refreshes the idle loop when the food count may have changed; it has no effect in
			// other states.
			if(_potStatus == PotStatus.Prepare)
			{
				_potSa.setAnimation(EducationNode.Instance.mainData.getFoodCircleCount() == 0 ? "empty2" : "full2", true);
			}
		}

		#endregion
	}
}
