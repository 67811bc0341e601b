/*
 * A speed-up button that shows whether a speed multiplier is active and how long it has left.
 * awake creates a clock formatter and registers timeReloadView with TimerManager, and Dispose
 * removes it. UpdateData caches the main data's speedupMultipleData the first time it exists and
 * sets the activation page. timeReloadView writes the remaining time only while the multiplier has
 * not expired.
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
	/// Speed button.
	/// </summary>
	public class SpeedBtn : GButton
	{
        DateTimeFormatter _dateTimeFormatter;

		/// <summary>
		/// Cached once found; later UpdateData calls reuse it instead of reading the main data
		/// again.
		/// </summary>
		ResourceMultipleData _multipleData;

		public Controller activateStatus;
		public GImage bg;
		public GGraph tipGraph;
		public GTextField timeLabel;
		public GTextField tipsLabel;

		public const string URL = "ui://i5c3g3lsfsg3tadiv0";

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
			bg = (GImage)GetChildAt(0);
			tipGraph = (GGraph)GetChildAt(2);
			timeLabel = (GTextField)GetChildAt(3);
			tipsLabel = (GTextField)GetChildAt(4);
		}

		public override void Dispose()
        {
            onDestroy();

            base.Dispose();
        }

        #endregion

		public static SpeedBtn CreateInstance()
		{
			return UIPackage.CreateObject("EducationUI", "SpeedBtn") as SpeedBtn;
		}

        #region private

        private void awake()
        {
            _dateTimeFormatter = DateTimeFormatter.CreateFormatter(DateTimeFormatMaxUnit.Minute,DateTimeFormatType.Clock);

            SingletonData<TimerManager>.Instance.Add(1, -1, timeReloadView);
        }

		/// <summary>
		/// 更新速度加倍Data
		/// </summary>
		public void UpdateData()
		{
			// If the main data has none yet, the field stays null and a later call tries again.
			if (_multipleData == null)
			{
				_multipleData = EducationNode.Instance.mainData.speedupMultipleData;
			}

			if (_multipleData == null)
			{
				return;
			}

			if (_multipleData.isExpired)
			{
				// Page 0 means expired and page 1 means active.
				activateStatus.selectedIndex = 0;
			}
			else
			{
				activateStatus.selectedIndex = 1;
			}
		}

        private void onDestroy()
        {
			// Removes the same delegate that awake registered.
			SingletonData<TimerManager>.Instance.Remove(timeReloadView);
		}

        /// <summary>
        /// Reloads the remaining time label.
        /// </summary>
        void timeReloadView(object param = null)
		{
			// There are no label updates before UpdateData finds data or after expiry; the label
			// keeps its last text.
			if (_multipleData == null)
			{
				return;
			}


			if (_multipleData.isExpired)
			{
				return;
			}

            // The remaining time is truncated toward zero before formatting.
            timeLabel.text = _dateTimeFormatter.GetFormatString((int)_multipleData.remainTime);
		}

        #endregion
    }
}
