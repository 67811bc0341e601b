/*
 * A right-side button that shows either a gourmet visitor with a countdown or the VIP entry.
 * ReloadData stores the UI data and pauses the running transitions. For a gourmet it then either
 * plays the leave transition and tells EducationNode the button disappeared, or hides the button
 * and starts the standby loop; isPlayedAni limits this to once per data. OnUpdate writes the main
 * data's gourmet stay delay into timeLabel as a clock string every frame while a gourmet is shown
 * on page 0.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using NotificationCenter = GameLib.NotificationCenter.NotificationCenter;
using NotificationDelegate = GameLib.NotificationCenter.NotificationDelegate;
using NotificationMessage = GameLib.NotificationCenter.NotificationMessage;

namespace EducationUI
{
	/// <summary>
	/// Right button.
	/// </summary>
	public class RightButton : GButton
	{
		public RightButtonUIData uidata;

		/// <summary>
		/// The same child as iconNode, cast so its nested icon loader and background colour
		/// controller can be set.
		/// </summary>
		ButtonUI.GastronomeButton _iconNode;
        DateTimeFormatter _dateTimeFormatter;

		public Controller aniStatus;
		public GButton iconNode;
		public VipButton vipNode;
		public GTextField timeLabel;
		public Transition showAni;
		public Transition standbyAni;
		public Transition leaveAni;

		public const string URL = "ui://i5c3g3lshauttadivo";

		#region unity base

		override public void ConstructFromResource()
		{
			base.ConstructFromResource();

			awake();
		}

		override public void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			aniStatus = GetControllerAt(0);
			iconNode = (GButton)GetChildAt(0);
			vipNode = (VipButton)GetChildAt(1);
			timeLabel = (GTextField)GetChildAt(2);
			showAni = GetTransitionAt(0);
			standbyAni = GetTransitionAt(1);
			leaveAni = GetTransitionAt(2);
		}

		public override void Dispose()
		{
			onDestroy();

			base.Dispose();
		}

		#endregion

		public static RightButton CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "RightButton") as RightButton;
		}

		#region private

		private void awake()
		{
            _iconNode = this.iconNode as ButtonUI.GastronomeButton;
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Minute, DateTimeFormatType.Clock);

			// Hidden until the standby transition starts.
			timeLabel.visible = false;
		}

		private void onDestroy()
		{
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// No data, no gourmet, a page other than 0, or a zero delay each leave the label as it
			// was.
			if (uidata == null)
			{
				return;
			}

			if (uidata.gourmetConfig == null)
			{
				return;
			}

			if (aniStatus.selectedIndex != 0)
			{
				return;
			}

            float time = EducationNode.Instance.mainData.gourmetStayDelay;
			if(FloatConvert.isZero(time))
			{
				return;
			}

			// The delay is truncated toward zero before formatting, so 59.9 is shown as 59.
			timeLabel.text = _dateTimeFormatter.GetFormatString((int)time);
		}

		#endregion

		#region reload

		/// <summary>
		/// 更新右边按钮UIData
		/// </summary>
		public void ReloadData(RightButtonUIData data)
		{
			uidata = data;

			// Pauses the previous data's transitions before the new data picks one.
			standbyAni.SetPaused(true);
			leaveAni.SetPaused(true);

			aniStatus.selectedIndex = 0;

			if (uidata.gourmetConfig != null)
			{
				if (!uidata.isPlayedAni)
				{
					if (uidata.RemoveStatus)
					{
						timeLabel.visible = false;
						// When the leave transition completes, PlayleaveAni reports the button id
						// to EducationNode.
						leaveAni.Play(PlayleaveAni);
					}
					else
					{
						// The button is hidden here; PlayStandbyAni shows the time label and
						// starts the loop.
						visible = false;
						PlayStandbyAni();
					}
				}

				// The gourmet icon and red background are set even when the transition has already
				// played.
				_iconNode.iconNode.iconNode.url = uidata.objectConfig.FullUrl;
                _iconNode.bgColorStatus.selectedPage = "red";
            }
			else if (uidata.id == RightButtionId.VIP)
			{
				timeLabel.visible = false;
				iconNode.visible = false;
				vipNode.visible = true;
			}
		}

		private void PlayStandbyAni()
		{
			uidata.isPlayedAni = true;
			timeLabel.visible = true;
			aniStatus.selectedIndex = 0;
			// Repeats the standby transition 9999999 times with no delay.
			standbyAni.Play(9999999, 0f, null);
		}

		private void PlayleaveAni()
		{
			EducationNode.Instance.UpdateDisappearRightButtonUIData(uidata.id);
		}
		#endregion
	}
}
