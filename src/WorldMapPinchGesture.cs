using FairyGUI;
using UnityEngine;

// The world map's pinch-zoom: FairyGUI's PinchGesture that also gives its two touch points (p1, p2) in the host.
public class WorldMapPinchGesture : PinchGesture
{
    public Vector2 p1;
    public Vector2 p2;

    public WorldMapPinchGesture(GObject host) : base(host)
    {
        onBegin.Add(updateTouchPoints);
        onAction.Add(updateTouchPoints);
    }

    private void updateTouchPoints()
    {
        int[] touches = Stage.inst.GetAllTouch(null);
        if (touches.Length < 2)
        {
            return;
        }
        p1 = host.GlobalToLocal(Stage.inst.GetTouchPosition(touches[0]));
        p2 = host.GlobalToLocal(Stage.inst.GetTouchPosition(touches[1]));
    }
}
