using FairyGUI;
using Spine;
using Spine.Unity;
using UnityEngine;

// Spine animations shown in FairyGUI: each one is a GameObject held by a GoWrapper in a GGraph.
public static class SkeletonAnimation_Init
{
    // The skeleton's data is Spine/<assetName>.json (blank when there is none); it replaces the spine the holder showed.
    // scale and cloneMaterial are for the art, which is not drawn here.
    public static SkeletonAnimation getSkeletonAnimationGGraph(string assetName, float scale = 1, GGraph holder = null, bool cloneMaterial = true)
    {
        GameObject go = new GameObject(assetName);
        SkeletonAnimation sa = go.AddComponent<SkeletonAnimation>();
        TextAsset json = SingletonData<FileUtils>.Instance.LoadFromFile<TextAsset>("Spine/" + assetName + ".json");
        if (json != null)
        {
            sa.skeletonDataAsset = new SkeletonDataAsset { skeletonJSON = json };
        }
        sa.graph = holder ?? new GGraph();
        GoWrapper old = sa.graph.displayObject as GoWrapper;
        if (old != null)
        {
            Object.Destroy(old.wrapTarget);
        }
        sa.wrapper = new GoWrapper(go);
        sa.graph.SetNativeObject(sa.wrapper);
        return sa;
    }

    // Plays the animation on the track after delay seconds; returns when it will complete.
    public static float setAnimation(this SkeletonAnimation sa, string name, bool loop = false, int track = 0, float delay = 0)
    {
        TrackEntry entry = sa.state.SetAnimation(track, name, loop);
        entry.Delay = delay;
        return delay + entry.AnimationEnd;
    }

    // Plays the names one after another, the last one looping.
    public static void runSeriesAnimation(this SkeletonAnimation sa, string[] names)
    {
        for (int i = 0; i < names.Length; i++)
        {
            if (i == 0)
            {
                sa.state.SetAnimation(0, names[i], names.Length == 1);
            }
            else
            {
                sa.state.AddAnimation(0, names[i], i == names.Length - 1, 0);
            }
        }
    }

    // Plays the animation once, then takes the graph off its parent and lets it go; returns its duration.
    public static float runRemoveActionByAnimation(this SkeletonAnimation sa, string name)
    {
        TrackEntry entry = sa.state.SetAnimation(0, name, false);
        entry.Complete += delegate
        {
            sa.graph.removeFromParent(true);
            Object.Destroy(sa.gameObject);
        };
        return entry.AnimationEnd;
    }

    // Plays the animation once, then hides the graph.
    public static void runHideActionByAnimation(this SkeletonAnimation sa, string name)
    {
        TrackEntry entry = sa.state.SetAnimation(0, name, false);
        entry.Complete += delegate
        {
            sa.graph.visible = false;
        };
    }

    public static void clearTracks(this SkeletonAnimation sa)
    {
        sa.state.ClearTracks();
    }

    public static Bone getBoneByName(this SkeletonAnimation sa, string name)
    {
        return sa.skeleton.FindBone(name);
    }

    // Where the bone is, in the coordinates of the graph's parent (the skeleton's y points up).
    public static Vector2 getBonePosition(this SkeletonAnimation sa, GObject graph, Bone bone)
    {
        return graph.TransformPoint(new Vector2(bone.WorldX, -bone.WorldY), graph.parent);
    }
}
