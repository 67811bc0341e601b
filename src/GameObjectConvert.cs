using Spine.Unity;
using UnityEngine;

public static class GameObjectConvert
{
    // A point of the spine (its y points up) in world space, which is the UI's global space.
    public static Vector3 convertToWorldSpace(SkeletonAnimation sa, Vector3 position)
    {
        return sa.graph.LocalToGlobal(new Vector2(position.x, -position.y));
    }
}
