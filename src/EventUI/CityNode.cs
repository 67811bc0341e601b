/*金币事件落点*/
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
namespace EventUI
{
    /// <summary>
    /// Map marker button for one event; its label, icon and lock or claimed page come from the
    /// EventData passed to reloadView.
    /// </summary>
    public class CityNode : GButton
    {
        /// <summary>
        /// Set only by reloadView; GetCityNode and the list selection compare against it.
        /// </summary>
        EventData _eventData;
        public EventData eventData 
        {
            get
            {
                return _eventData;
            }
        }
        
        /// Auto-generated code, don't modify. 
        public GObject xyNode;
        /// <summary>
        /// Both are assigned by WorldmapMainNode.reloadView, not by ConstructFromXML;
        /// popupEventAlertWindow dereferences worldmapMainNode.
        /// </summary>
        public WorldmapMainNode worldmapMainNode;
        public Controller arrorStatus;
        public Controller status;
        public GImage pointIcon;
        public GImage arror;
        public GLoader bg;
        public GImage lockIcon;
        public GImage getIcon;
        public Transition showInAni;
        
        public const string URL = "ui://4sig3o4pozg7c";
        
        public static CityNode CreateInstance()
        {
            return (CityNode)UIPackage.CreateObject("EventUI", "CityNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Binding is by index, and children 3 and 5 are not bound to fields.
            arrorStatus = GetControllerAt(0);
            status = GetControllerAt(1);
            pointIcon = (GImage)GetChildAt(0);
            arror = (GImage)GetChildAt(1);
            bg = (GLoader)GetChildAt(2);
            lockIcon = (GImage)GetChildAt(4);
            getIcon = (GImage)GetChildAt(6);
            showInAni = GetTransitionAt(0);
        }
        
        public override void Dispose()
        {
            // Removes any pending re-enable timer so it cannot fire on a disposed button.
            Timers.inst.Remove(ResetTouchable);
            base.Dispose();
        }

        public void reloadView(EventData eventData) 
        {
            _eventData = eventData;
            this.text = _eventData.uiData.name;
            this.icon = _eventData.uiData.objectConfig.FullShowUrl;
            
            // Lock selects the lock page and Close selects get; every other status selects the
            // third page. Page names must match the controller's pages exactly.
            if (_eventData.status == EventStatus.Lock)
            {
                this.status.selectedPage = "lock";
            }
            else if (_eventData.status == EventStatus.Close)
            {
                this.status.selectedPage = "get";
            }
            else 
            {
                this.status.selectedPage = "unlcok";
            }
        }
        
        public void popupEventAlertWindow() 
        {
            // Debounce: clicks are ignored while untouchable, and a one-shot timer re-enables the
            // button after 0.5 seconds.
            if (!this.touchable)
            {
                return;
            }
            this.touchable = false;

            Timers.inst.Add(0.5f,1, this.ResetTouchable);
            // Collapses the list to page 0 before moving the view to this event.
            worldmapMainNode.Window.mainNode.listNode.SetTypeStatusDownChange();
            worldmapMainNode.Window.MoveEventNode(_eventData, true);
        }
        
        private void ResetTouchable(object param = null) 
        {
            this.touchable = true;
        }
    }
}
