/*金币事件列表*/
using System.Runtime.CompilerServices;
using FairyGUI;
using FairyGUI.Utils;
using UnityEngine;
namespace EventUI
{
    public class CityListNode : GComponent
    {
        /// <summary>
        /// Assigned by WorldmapMainNode.reloadView; CityNodeTouchEvent calls it, so it must be set
        /// before any list cell is clicked.
        /// </summary>
        public EventWindow Window;
        /// <summary>
        /// The array from the last reloadView call; itemRenderer indexes into it, so it must be set
        /// before numItems triggers rendering.
        /// </summary>
        private EventData[] _eventDatas;
        CityListDropDownType _dropDownType;
        /// <summary>
        /// One-shot switch: while it is false, the next status change event only sets it back to
        /// true and plays no transition.
        /// </summary>
        private bool _canPlayAni = true;
        
        /// <summary>
        /// Setting the controllers raises status.onChanged, so the setter clears _canPlayAni first;
        /// the change handler then consumes the flag instead of animating. ShowUp maps to page 0
        /// and every other value to page 1, with the two arrow buttons toggled to match.
        /// </summary>
        private CityListDropDownType dropDownType 
        {
            get 
            {
                return _dropDownType;
            }
            set
            {
                _dropDownType = value;
                _canPlayAni = false;
                if (_dropDownType == CityListDropDownType.ShowUp) 
                {
                    status.selectedIndex = 0;
                    aniStatus.selectedIndex = 0;
                    arrorTopBtn.selected = true;
                    arrorDownBtn.selected = false;
                }
                else 
                {
                    status.selectedIndex = 1;
                    aniStatus.selectedIndex = 1;
                    arrorTopBtn.selected = false;
                    arrorDownBtn.selected = true;
                }
            }
        }
        
        /// Auto-generated code, don't modify. 
        public Controller status;
        public Controller aniStatus;
        public CityListArrorButton1 arrorTopBtn;
        public CityListArrorButton arrorDownBtn;
        public GImage bg2;
        public GImage bg3;
        public GList list;
        public Transition showDownAni;
        public Transition showUpAni;
        
        public const string URL = "ui://4sig3o4pozg7i";
        
        public static CityListNode CreateInstance()
        {
            return (CityListNode)UIPackage.CreateObject("EventUI", "CityListNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Controllers, children and transitions are bound by index, so these indexes must
            // follow the package layout or the casts throw.
            status = GetControllerAt(0);
            aniStatus = GetControllerAt(1);
            arrorTopBtn = (CityListArrorButton1)GetChildAt(0);
            arrorDownBtn = (CityListArrorButton)GetChildAt(1);
            bg2 = (GImage)GetChildAt(2);
            bg3 = (GImage)GetChildAt(3);
            list = (GList)GetChildAt(4);
            showDownAni = GetTransitionAt(0);
            showUpAni = GetTransitionAt(1);
        }
        
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            
            // Runs only after ConstructFromXML has bound the fields, because awake uses status,
            // list and the transitions.
            this.awake();
        }
        
        public override void Dispose()
        {
            this.onDestroy();

            base.Dispose();
        }
        
        private void awake() 
        {
            this.dropDownType = CityListDropDownType.ShowUp;
            // Restores the flag in case the setter caused no change event, so the first user
            // toggle still animates.
            _canPlayAni = true;
            
            // GList calls this renderer for each item whenever numItems is set.
            this.list.itemRenderer = this.itemRenderer;
            
            status.onChanged.Add (this.TypeStatusChangeEvent);
            
            // Makes batching refresh every frame while the transitions move children.
            showUpAni.invalidateBatchingEveryFrame = true;
            showDownAni.invalidateBatchingEveryFrame = true;
        }
        
        private void onDestroy() 
        {
        }
        
        public void reloadView(EventData[] eventDatas) 
        {
            _eventDatas = eventDatas;
            // Setting numItems re-renders the items through itemRenderer; a null array throws
            // here.
            this.list.numItems = _eventDatas.Length;
        }
        
        private void itemRenderer(int index, GObject obj) 
        {
            CityListCellNode item = obj as CityListCellNode;
            // Only the item at index 3 gets lineStatus page 1. With five items, for example, the
            // fourth item gets page 1 and all the others page 0.
            item.lineStatus.selectedIndex = (index == 3 ? 1 : 0);
            EventData eventData = _eventDatas[index];
            item.reloadView(eventData);
            
            // Items can be rendered more than once, so removing the handler before adding it keeps
            // exactly one click handler per button.
            item.iconBtn.onClick.Remove(this.CityNodeTouchEvent);
            item.iconBtn.onClick.Add(this.CityNodeTouchEvent);
        }
        
        /// <summary>
        /// Clears every selection, then marks only the first cell whose eventData compares equal
        /// with ==. If no cell matches, every cell stays unselected.
        /// </summary>
        public void SetSelectNode(EventData eventData) 
        {
            this.UnSetSelectNode();
            
            // Every child of list is expected to be a CityListCellNode; any other child casts to
            // null and fails on the next line.
            foreach (GObject cityChildItem in list.GetChildren())
            {
                CityListCellNode cityListCellNode = cityChildItem as CityListCellNode;
                if (cityListCellNode.eventData == eventData) 
                {
                    cityListCellNode.iconBtn.selectStatus.selectedIndex = 1;
                    break;
                }
            }
        }
        
        private void UnSetSelectNode() 
        {
            foreach (GObject cityChildItem in list.GetChildren())
            {
                CityListCellNode cityListCellNode = cityChildItem as CityListCellNode;
                cityListCellNode.iconBtn.selectStatus.selectedIndex = 0;
            }
        }
        
        /// <summary>
        /// Handler for status.onChanged. Page 1 plays showDownAni and page 0 plays showUpAni, and
        /// the backing field is written directly so the property setter is not re-entered.
        /// </summary>
        private void TypeStatusChangeEvent() 
        {
            if (!_canPlayAni) 
            {
                _canPlayAni = true;
                return;
            }
            
            if (status.selectedIndex == 1) 
            {
                this.showDownAni.Play();
                _dropDownType = CityListDropDownType.ShowDown;
            }
            else 
            {
                this.showUpAni.Play();
                _dropDownType = CityListDropDownType.ShowUp;
            }
        }
        
        /// <summary>
        /// Moves to page 1, the ShowDown state, only if it is not already there; the change handler
        /// then plays the transition.
        /// </summary>
        public void SetTypeStatusUpChange() 
        {
            if (status.selectedIndex == 1) 
            {
                return;
            }
            status.selectedIndex = 1;
        }
        
        /// <summary>
        /// Moves to page 0, the ShowUp state, and does nothing when already there.
        /// </summary>
        public void SetTypeStatusDownChange() 
        {
            if (status.selectedIndex == 0) 
            {
                return;
            }
            status.selectedIndex = 0;
        }
        
        private void CityNodeTouchEvent (EventContext context)
        {
            // The sender is cast to CityListButton; the list collapses to page 0 before Window
            // moves to the clicked event.
            var clickCityNode = context.sender as CityListButton;
            
            SetTypeStatusDownChange();
            Window.MoveEventNode(clickCityNode.eventData, true);
        }
    }
}
