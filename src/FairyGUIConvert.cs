using UnityEngine;

namespace FairyGUI
{
    public static class FairyGUIConvert
    {
        // A world (UI global) point as a position of the node, that is in its parent's space.
        public static Vector3 convertToNodeSpace(GObject node, Vector3 position)
        {
            return node.parent == null ? position : (Vector3)node.parent.GlobalToLocal(position);
        }
    }
}
