/*
 * A city button inside a city list cell. It binds two controllers and three children, and keeps
 * the EventData given to reloadData for reading through eventData. The owning CityListCellNode
 * sets its status page, text and icon, so this class only stores the data.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace EventUI
{
		/// <summary>
		/// City list button.
		/// </summary>
		public class CityListButton : GButton
		{
				public const string URL = "ui://4sig3o4pr0hcm";

				public Controller status;
				public Controller selectStatus;
				public GImage selectIcon;
				public GLoader bgIcon;
				public GImage getIcon;

				private EventData _eventData;
				public EventData eventData
				{
						get { return _eventData; }
				}


				#region unity

				override public void ConstructFromResource()
				{
						base.ConstructFromResource();

						awake();
				}

				override public void ConstructFromXML(XML xml)
				{
						base.ConstructFromXML(xml);

						status = GetControllerAt(0);
						selectStatus = GetControllerAt(1);
						selectIcon = (GImage)GetChildAt(0);
						bgIcon = (GLoader)GetChildAt(1);
						// Bound by index; child 2 is not bound.
						getIcon = (GImage)GetChildAt(3);
				}

				public override void Dispose()
				{
						onDestroy();

						base.Dispose();
				}

				#endregion


				private void awake()
				{

				}

				private void onDestroy()
				{

				}

				/// <summary>
				/// 更新数据
				/// </summary>
				public void reloadData(EventData eventData)
				{
						// Only stores the data; the view is not changed here.
						_eventData = eventData;
				}

				#region public

				public static CityListButton CreateInstance()
				{
						return UIPackage.CreateObject("EventUI", "CityListButton") as CityListButton;
				}

				#endregion
		}
}
