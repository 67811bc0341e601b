/*
 * Root view of the event map, holding the marker buttons, the zoomable map and the event list.
 * reloadView pairs each event with the marker named cityNodeEvent{id} and the map anchor named
 * contrastEvent{id}, registers the marker, places all markers, then fills the list. The map calls
 * reloadCityNodeXY whenever it moves or rescales, so markers follow their anchors but are sized on
 * their own 1–2 range. runEventMoveAction tweens a mirror graph and copies its scale and position
 * onto the map every frame to bring an event into view.
 */
using System.Runtime.CompilerServices;
using FairyGUI.Utils;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

namespace EventUI
{
    public class WorldmapMainNode : GComponent
    {
        public EventWindow Window;
        /// <summary>
        /// Markers registered by reloadView; placement, lookups and the move tween all go through
        /// this list.
        /// </summary>
        private List<CityNode> _list = new List<CityNode>();
        
        /// <summary>
        /// Formatted with the event id; each id needs a child with the matching name, or GetChild
        /// returns null and the following calls throw.
        /// </summary>
        private const string CityNodeName = "cityNodeEvent{0}";
        private const string ContrastEventName = "contrastEvent{0}";
        
        /// <summary>
        /// Marker size range, kept separate from the map's own zoom range.
        /// </summary>
        private float minScale = 1f;
        private float maxScale = 2f;

        /// Auto-generated code, don't modify. 
        public GGraph bg;
        public GImage bg1;
        public WorldmapNode cityMapNode;
        public CityListNode listNode;
        public GImage shadowBg;
        public GLabel titleNode;
        public GButton closeButton;
        public CityNode cityNodeEvent3;
        public CityNode cityNodeEvent4;
        public CityNode cityNodeEvent2;
        public CityNode cityNodeEvent1;
        
        public const string URL = "ui://4sig3o4pozg7e";
        
        public static WorldmapMainNode CreateInstance()
        {
            return (WorldmapMainNode)UIPackage.CreateObject("EventUI", "WorldmapMainNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Children are bound by index and must follow the package layout.
            bg = (GGraph)GetChildAt(0);
            bg1 = (GImage)GetChildAt(1);
            cityMapNode = (WorldmapNode)GetChildAt(2);
            listNode = (CityListNode)GetChildAt(3);
            shadowBg = (GImage)GetChildAt(4);
            titleNode = (GLabel)GetChildAt(5);
            closeButton = (GButton)GetChildAt(6);
            cityNodeEvent3 = (CityNode)GetChildAt(7);
            cityNodeEvent4 = (CityNode)GetChildAt(8);
            cityNodeEvent2 = (CityNode)GetChildAt(9);
            cityNodeEvent1 = (CityNode)GetChildAt(10);
        }
        
        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            
            this.awake();
        }
        
        public override void Dispose()
        {
            this.onDestroy();

            base.Dispose();
        }
        
        private void awake() 
        {
            // Gives the map a reference back to this node, which starts its gestures and lets its
            // position and scale handlers call reloadCityNodeXY.
            cityMapNode.mapNode.onInit(this);
        }
        
        private void onDestroy() 
        {
            _list = null;
        }
        
        public void reloadView(EventData[] eventDatas, EventWindow window) 
        {
            Window = window;
            // The list needs the window too, so that list clicks can move the view.
            listNode.Window = window;
            
            for (int i = 0; i < eventDatas.Length; ++i)
            {
                EventData eventData = eventDatas[i];
                CityNode cityNode = GetChild(string.Format(CityNodeName, eventData.id)) as CityNode;
                GObject xyNode = cityMapNode.mapNode.GetChild(string.Format(ContrastEventName, eventData.id));
                
                // Removing before adding keeps a single handler if reloadView runs again on the
                // same markers.
                cityNode.onClick.Remove(CityTouchNode);
                cityNode.onClick.Add(CityTouchNode);
                
                cityNode.reloadView(eventData);

                cityNode.xyNode = xyNode;
                cityNode.worldmapMainNode = this;

                _list.Add(cityNode);
            }
            
            // Markers are placed only after every anchor has been assigned, and the list is filled
            // last.
            this.reloadCityNodeXY();
            
            listNode.reloadView(eventDatas);
        }

        /// <summary>
        /// Returns the first registered marker with this event id, or null when none matches.
        /// </summary>
        public CityNode GetCityNode(int eventId)
        {
            return _list.Find(x => x.eventData.id == eventId);
        }
        
        private void CityTouchNode (EventContext context)
        {
            var cityNode = context.sender as CityNode;
            cityNode.popupEventAlertWindow();
        }
        
        /// <summary>
        /// Converts the map's zoom to a marker scale. For example, a map zoom of 2.5 in the range
        /// 1..4 gives a scaleRate of 0.5, which maps to 1.5 on the marker range 1..2.
        /// </summary>
        public void reloadCityNodeXY() 
        {
            float cityScale = minScale;
            if (cityMapNode.mapNode != null) 
            {
                cityScale = cityMapNode.mapNode.scaleRate * (maxScale - minScale) + minScale;
            }
            
            foreach (CityNode cityNode in _list)
            {
                // Converts each anchor's position from the anchor's parent into the marker's
                // parent, so markers track the map without being its children.
                cityNode.xy = cityNode.xyNode.parent.TransformPoint(cityNode.xyNode.xy, cityNode.parent);
                cityNode.scale = new Vector2(cityScale, cityScale);
            }

            this.InvalidateBatchingState();
        }
        
        public void runEventMoveAction(EventData eventData, GTweenCallback callback) 
        {
            // Returns without doing anything when no registered marker holds this exact EventData.
            int findCityNodeIndex = _list.FindIndex(x => x.eventData == eventData);
            if (IntConvert.isNotFound(findCityNodeIndex)) 
            {
                return;
            }
            
            CityNode cityNode = _list[findCityNodeIndex];
            GObject cityNodeXYObject = cityNode.xyNode;
            
            // Adds one gesture disable through the counter, so touches cannot move the map during
            // the tween.
            cityMapNode.mapNode.setEnableGesture(false);
            
            Vector2 rootWH = Global.Instance.GRootWH;
            // Target point: horizontally centred and one third down the screen, converted into
            // this node's coordinates.
            Vector2 moveToMapXY = new Vector2(rootWH.x * 0.5f, rootWH.y * 0.33f);
            
            moveToMapXY = GRoot.inst.TransformPoint(moveToMapXY, this);
            
            // The mirror starts at the map's scale, with its pivot on the anchor as a fraction of
            // the map size and its position on the anchor, so tweening the mirror traces the
            // anchor's path.
            cityMapNode.cityMapMirrorNode.scale = cityMapNode.mapNode.scale;
            cityMapNode.cityMapMirrorNode.SetPivot(cityNodeXYObject.x/cityMapNode.mapNode.width, cityNodeXYObject.y/cityMapNode.mapNode.height, true);
            cityMapNode.cityMapMirrorNode.xy = cityMapNode.mapNode.TransformPoint(cityNodeXYObject.xy, this);
            
            float moveDistance = (moveToMapXY - cityMapNode.cityMapMirrorNode.xy).magnitude;
            float moveDuration = 0.5f;
            // Anything within 12 units jumps at once; for example, an anchor 10 units from the
            // target gets a duration of 0.
            if (moveDistance <= 12f) 
            {
                moveDuration=0f;
            }
            
            Vector2 targetScale = new Vector2(3f, 3f);
            cityMapNode.cityMapMirrorNode.TweenMove(moveToMapXY, moveDuration);
            // On each update the mirror's scale is copied to the map, which also triggers
            // HandleScaleChanged. The map is then placed so the anchor sits at the mirror's pivot:
            // the negated anchor offset goes through the mirror, plus the same pivot correction
            // HandleScaleChanged uses. The target scale of 3 lies within the map's clamp range.
            cityMapNode.cityMapMirrorNode.TweenScale(targetScale, moveDuration).OnUpdate((GTweener tweener) => 
            {
                cityMapNode.mapNode.scale = cityMapNode.cityMapMirrorNode.scale;
                
                Vector2 tempXY = cityNodeXYObject.xy * -1f;
                tempXY = cityMapNode.cityMapMirrorNode.TransformPoint(tempXY, this);
                float tempMapXby = tempXY.x + cityMapNode.mapNode.pivotX * cityMapNode.mapNode.width * (cityMapNode.mapNode.scaleX - 1f);
                float tempMapXby2 = tempXY.y + cityMapNode.mapNode.pivotY * cityMapNode.mapNode.height * (cityMapNode.mapNode.scaleY - 1f);
                cityMapNode.mapNode.xy = new Vector2(tempMapXby, tempMapXby2);
                
                cityMapNode.InvalidateBatchingState();

            }).OnComplete(callback);
        }
    }
}
