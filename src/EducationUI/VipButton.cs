/*
 * A VIP button that binds its icon image and keeps the RightButtonUIData passed to ReloadData.
 * awake and onDestroy are empty, so it holds no subscriptions and Dispose only adds base disposal.
 * Callers can read back the stored uidata.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace EducationUI
{
    /// <summary>
    /// Vip button.
    /// </summary>
    public class VipButton : GButton
    {
			public RightButtonUIData uidata;

        public GImage iconNode;

        public const string URL = "ui://i5c3g3lskp1ztadiw8";

        #region unity base

        override public void ConstructFromResource()
        {
            base.ConstructFromResource();

				awake();
        }

        override public void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            // Only child index 0 is bound.
            iconNode = (GImage)GetChildAt(0);
        }


        public override void Dispose()
        {
            onDestroy();

            base.Dispose();
        }

        #endregion

        public static VipButton CreateInstance()
        {
            return UIPackage.CreateObject("EducationUI", "VipButton") as VipButton;
        }

        #region private

        private void awake()
			{
			
			}

        private void onDestroy()
        {
		}

        #endregion

		#region reload

		/// <summary>
		/// 更新Vip Data
		/// </summary>
		public void ReloadData(RightButtonUIData data)
		{
			uidata = data;
		}

		#endregion
	}
}
