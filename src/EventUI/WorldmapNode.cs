/*金币事件页面根目录*/
using FairyGUI;
using FairyGUI.Utils;
namespace EventUI
{
    /// <summary>
    /// Container for the zoomable map and a helper graph; WorldmapMainNode tweens the graph to
    /// drive map moves, and the map's gestures are attached to this container.
    /// </summary>
    public class WorldmapNode : GComponent
    {
        /// Auto-generated code, don't modify. 
        public CityMapNode mapNode;
        public GGraph cityMapMirrorNode;
        
        public const string URL = "ui://4sig3o4pozg79";
        
        public static WorldmapNode CreateInstance()
        {
            return (WorldmapNode)UIPackage.CreateObject("EventUI", "WorldmapNode");
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            
            // Bound by index in the package layout order.
            mapNode = (CityMapNode)GetChildAt(0);
            cityMapMirrorNode = (GGraph)GetChildAt(1);
        }
    }
}
