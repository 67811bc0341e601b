/*
 * A row in the city list that shows one event's lock state. reloadView stores the event and passes
 * it to its CityListButton. It then picks the "lock", "unlock" or "get" page from the status,
 * copies that page onto the button's status controller, and sets the button's text and icon from
 * the event's UI data.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;

namespace EventUI
{
		/// <summary>
		/// City list cell node.
		/// </summary>
		public class CityListCellNode : GComponent
		{
				public const string URL = "ui://4sig3o4pozg7g";

				public Controller status;
				public Controller lineStatus;
				public CityListButton iconBtn;
				public GTextField titleLabel2;
				public GImage line;

				private EventData _eventData;
				public EventData eventData
				{
						get { return _eventData; }
				}

				public void reloadView(EventData eventData)
				{
						_eventData = eventData;

						// The button gets the same data first, so its eventData matches the cell.
						this.iconBtn.reloadData(_eventData);

						if (_eventData.status == EventStatus.Lock)
						{
								status.selectedPage = "lock";
						}
						else if (_eventData.status == EventStatus.Unlock)
						{
								status.selectedPage = "unlock";
								// Progress text is written only for unlocked events; other
								// statuses leave titleLabel2 unchanged.
								this.titleLabel2.text = _eventData.uiData.completeProgressString;
						}
						else if (_eventData.status == EventStatus.Close)
						{
								status.selectedPage = "get";
						}
						// If the status matches none of the three, the page stays as before and
						// that page is still copied to the button.
						this.iconBtn.status.selectedPage = status.selectedPage;

						this.iconBtn.text = _eventData.uiData.name;
						this.iconBtn.icon = _eventData.uiData.objectConfig.FullUrl;
				}

				public static CityListCellNode CreateInstance()
				{
						return UIPackage.CreateObject("EventUI", "CityListCellNode") as CityListCellNode;
				}

				#region  unity base

				override public void ConstructFromXML(XML xml)
				{
						base.ConstructFromXML(xml);

						status = GetControllerAt(0);
						lineStatus = GetControllerAt(1);
						// Children are bound by index: button, progress label, line.
						iconBtn = (CityListButton)GetChildAt(0);
						titleLabel2 = (GTextField)GetChildAt(1);
						line = (GImage)GetChildAt(2);
				}

				#endregion
		}
}
