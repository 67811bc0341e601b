/*
 * Pinch-zoom and drag layer for the event map. onInit attaches a pinch gesture and a swipe gesture
 * to the WorldmapNode container that holds this node. Pinch handlers rescale the node around the
 * midpoint between the two fingers, clamped to minScale..maxScale. Swipe handlers move the node
 * inside bounds that HandleScaleChanged recomputes after every scale change. Every position or
 * scale change asks the main node to re-place its markers, and a counter lets callers disable the
 * gestures in nested pairs. onInit must run before the counter is changed or the node is disposed,
 * because both use the gesture objects.
 */
using FairyGUI.Utils;
/*金币事件底图*/
using FairyGUI;
using UnityEngine;

namespace EventUI
{
    public class CityMapNode : GComponent
    {
        private WorldmapMainNode _worldmapMainNode;

        /// <summary>
        /// Zoom range for the pinch clamp and for scaleRate; onInit replaces these starting values
        /// with 1 and 4.
        /// </summary>
        private float minScale = 1f;
        private float maxScale = 2f;

        private WorldMapPinchGesture _pinchGesture;
        /// <summary>
        /// Midpoint between the fingers at pinch start, converted into the parent's coordinates,
        /// and the node's scale at that moment; OnPinch measures every step against these.
        /// </summary>
        private Vector2 _touchPoint;
        private Vector2 _touchScale;
        
        private SwipeGesture _swipeGesture;

        /// <summary>
        /// Drag bounds in parent coordinates, written only by HandleScaleChanged; until it has run
        /// with a parent and a main node they stay 0, so a swipe before then clamps the node to
        /// (0,0).
        /// </summary>
        private float _swipeMinx;
        private float _swipeMaxx;
        private float _swipeMiny;
        private float _swipeMaxy;

        
        /// Auto-generated code, don't modify. 
        public GImage worldMap;
        public CityNode contrastEvent3;
        public CityNode contrastEvent4;
        public CityNode contrastEvent2;
        public CityNode contrastEvent1;
        
        public const string URL = "ui://4sig3o4pozg7a";
        
        public static CityMapNode CreateInstance()
        {
            return (CityMapNode)UIPackage.CreateObject("EventUI", "CityMapNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Children are bound by index, so the indexes must follow the package layout or the
            // casts throw.
            worldMap = (GImage)GetChildAt(0);
            contrastEvent3 = (CityNode)GetChildAt(1);
            contrastEvent4 = (CityNode)GetChildAt(2);
            contrastEvent2 = (CityNode)GetChildAt(3);
            contrastEvent1 = (CityNode)GetChildAt(4);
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
            
        }
        
        public void onInit(WorldmapMainNode worldmapMainNode)
        {
            _worldmapMainNode = worldmapMainNode;
            
            // Turns on multi-touch for all of Unity's Input, which a two-finger pinch needs;
            // onDestroy switches it off again.
            Input.multiTouchEnabled = true;
            minScale = 1f;
            maxScale = 4f;

            // Both gestures listen on the container rather than on this node, so touches anywhere
            // on the container move and zoom the map.
            _pinchGesture = new WorldMapPinchGesture(_worldmapMainNode.cityMapNode);
            _pinchGesture.onAction.Add(this.OnPinch);
            _pinchGesture.onBegin.Add(this.OnPinchBegin);

            _swipeGesture = new SwipeGesture(_worldmapMainNode.cityMapNode);
            _swipeGesture.onMove.Add(this.OnSwipeMove);
            _swipeGesture.onEnd.Add(this.OnSwipeEnd);
        }
        
        private void onDestroy() 
        {
            // Assumes onInit ran; otherwise the gesture fields are null here.
            _pinchGesture.Dispose();
            _pinchGesture = null;

            _swipeGesture.Dispose();
            _swipeGesture = null;
            
            Input.multiTouchEnabled = false;
        }
        
        private void OnPinchBegin(EventContext context)
        {
            WorldMapPinchGesture pinchGesture = (WorldMapPinchGesture) context.sender;
            Vector2 pos1 = pinchGesture.p1;
            Vector2 pos2 = pinchGesture.p2;
            // Converts the finger midpoint from the container's coordinates into the parent's, so
            // later steps keep it fixed on screen.
            _touchPoint = _pinchGesture.host.TransformPoint((pos1 + pos2) * 0.5f, parent);
            _touchScale = scale;
        }
        
        private void OnPinch(EventContext context)
        {
            Vector2 oldTouchPoint = _touchPoint;
            // Turns the start midpoint into this node's local coordinates before rescaling, so the
            // map point under the fingers can be found again afterwards.
            Vector2 curPoint = _pinchGesture.host.TransformPoint(oldTouchPoint, this);

            WorldMapPinchGesture pinchGesture = (WorldMapPinchGesture) context.sender;
            // The pinch delta is weighted by the scale at pinch start. For example, start scale 2,
            // current 2 and delta 0.1 give 2.2, which stays within the clamp range of 1 to 4.
            float newScaleX = Mathf.Clamp(scaleX + _touchScale.x * pinchGesture.delta, minScale, maxScale);
            float newScaleY = Mathf.Clamp(scaleY + _touchScale.y * pinchGesture.delta, minScale, maxScale);

            //更新位置和缩放
            this.scale = new Vector2(newScaleX, newScaleY);

            // Converts the same local point back out after scaling and shifts xy by the
            // difference, so the content under the fingers stays in place while the zoom changes.
            Vector2 newPoint = this.TransformPoint(curPoint, _pinchGesture.host);
            Vector2 deltaPos = _pinchGesture.host.TransformPoint(oldTouchPoint, parent) - _pinchGesture.host.TransformPoint(newPoint, parent);
            this.xy = this.xy + deltaPos;
        }
        
        private void OnSwipeMove(EventContext context)
        {
            SwipeGesture gesture = (SwipeGesture)context.sender;
            // Adds the swipe delta and clamps it into the bounds from HandleScaleChanged;
            // OnSwipeEnd applies the final delta the same way.
            float boundX = Mathf.Clamp(this.x + gesture.delta.x, _swipeMinx, _swipeMaxx);
            float boundY = Mathf.Clamp(this.y + gesture.delta.y, _swipeMiny, _swipeMaxy);
            this.xy = new Vector2(boundX, boundY);
        }
        
        private void OnSwipeEnd(EventContext context)
        {
            SwipeGesture gesture = (SwipeGesture)context.sender;
            float boundX = Mathf.Clamp(this.x + gesture.delta.x, _swipeMinx, _swipeMaxx);
            float boundY = Mathf.Clamp(this.y + gesture.delta.y, _swipeMiny, _swipeMaxy);
            this.xy = new Vector2(boundX, boundY);
        }
        
        protected override void HandlePositionChanged()
        {
            base.HandlePositionChanged();
            // Position changes also happen during construction, before onInit has set the main
            // node, so those are ignored.
            if (_worldmapMainNode == null) 
            {
                return;
            }
            _worldmapMainNode.reloadCityNodeXY();
        }
        
        /// <summary>
        /// Recomputes the drag bounds for the new scale. The scaled size (actualWidth and
        /// actualHeight) is measured in root coordinates, and the allowed x range is from
        /// -(width-rootWidth) to 0. For example, a map 1500 wide on a 1000-wide root may slide from
        /// -500 to 0.
        /// </summary>
        protected override void HandleScaleChanged()
        {
            base.HandleScaleChanged();
            
            if (this.parent == null || this._worldmapMainNode == null) 
            {
                return;
            }
            
            GRoot rootNode = GRoot.inst;
            float nodeWidth = this.actualWidth;
            float nodeHeight = this.actualHeight;
            
            // These locals shadow the minScale and maxScale fields; they hold points, not zoom
            // factors.
            var minScale = this.parent.TransformPoint(Vector2.zero, rootNode);
            var maxScale= this.parent.TransformPoint(new Vector2(nodeWidth, nodeHeight), rootNode);
            
            float width = Mathf.Abs(maxScale.x - minScale.x);
            float height = Mathf.Abs(maxScale.y - minScale.y);
            
            var rootWidth = rootNode.width;
            var rootHeight = rootNode.height;

            var maxX = -1f * (width - rootWidth);
            var maxY = 0f;
            
            var minX = 0f;
            var minY = 0f;
            
            // A map shorter than the screen may sit anywhere from the top edge down to
            // rootHeight-height; a taller map may slide up by the overflow and no further.
            if (height <= rootHeight)
            {
                minY = 0f;
                maxY = (rootHeight - height);
            }
            else 
            {
                minY = -1f* (height - rootHeight);
                maxY = 0f;
            }
            
            var maxXY = rootNode.TransformPoint(new Vector2(maxX, minY), this.parent);
            var minXY = rootNode.TransformPoint(new Vector2(minX, maxY), this.parent);
            
            // If either conversion yields NaN, the previous bounds and marker positions are kept
            // unchanged.
            if (float.IsNaN(maxXY.x) || float.IsNaN(minXY.x)) 
            {
                return;
            }
            
            // Scaling about the pivot shifts the visible edges by pivot × size × (scale-1). For
            // example, pivotX 0.5, width 1000 and scaleX 2 give 500, so the bounds are shifted by
            // that amount.
            float ofx = pivotX * this.width * (scaleX - 1);
            float ofy = pivotY * this.height * (scaleY - 1);
            
            // Extra slack beyond the exact fit: 20% of the scaled width horizontally and 40% of
            // the scaled height vertically, added on both sides.
            float ax = nodeWidth*0.2f;
            float ay = nodeHeight*0.4f;
            
            _swipeMinx = Mathf.Min(maxXY.x, minXY.x) + ofx - ax;
            _swipeMiny = Mathf.Min(maxXY.y, minXY.y) + ofy - ay;
            _swipeMaxx = Mathf.Max(maxXY.x, minXY.x) + ofx + ax;
            _swipeMaxy = Mathf.Max(maxXY.y, minXY.y) + ofy + ay;
            
            _worldmapMainNode.reloadCityNodeXY();
        }
        
        /// <summary>
        /// Enable and disable calls must be paired: each disable raises the count and each enable
        /// lowers it, and the gestures run only while the count is zero or below.
        /// </summary>
        public void setEnableGesture(bool enable)
        {
            if (enable)
            {
                disableTouchEnableCount--;
            }
            else 
            {
                disableTouchEnableCount++;
            }
        }

        private int _disableTouchEnableCount;
        public int disableTouchEnableCount 
        {
            get 
            {
                return _disableTouchEnableCount;
            }
            set
            {
                // Equal values return early; any other value switches both gestures together,
                // which needs onInit to have created them.
                if (_disableTouchEnableCount == value) 
                {
                    return;
                }
                _disableTouchEnableCount = value;
                bool isTouchEnable = _disableTouchEnableCount <= 0 ? true : false;
                
                _pinchGesture.Enable(isTouchEnable);
                _swipeGesture.Enable(isTouchEnable);
            }
        }
        
        /// <summary>
        /// Where scaleX sits within the zoom range, from 0 to 1. With the range 1..4, a scaleX of
        /// 2.5 gives 0.5. WorldmapMainNode maps this onto its own marker-size range.
        /// </summary>
        public float scaleRate 
        {
            get 
            {
                return (this.scaleX - minScale) / (maxScale - minScale);
            }
        }
    }
}
