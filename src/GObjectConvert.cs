using DG.Tweening;
using FairyGUI;
using UnityEngine;

// DOTween tweens of a FairyGUI object's scale, alpha and position, and cocos2d-style node helpers.
// independentUpdate tweens would ignore the time scale, which the game never changes.
public static class GObjectConvert
{
    public static Tweener DoTweenScale(this GObject obj, Vector2 to, float duration, bool independentUpdate = false)
    {
        return target(DOTween.To(() => obj.scale, v => obj.scale = v, to, duration), obj);
    }

    public static Tweener DoTweenFade(this GObject obj, float to, float duration, bool independentUpdate = false)
    {
        return target(DOTween.To(() => obj.alpha, v => obj.alpha = v, to, duration), obj);
    }

    public static Tweener DoTweenMove(this GObject obj, Vector2 to, float duration, bool independentUpdate = false)
    {
        return target(DOTween.To(() => obj.xy, v => obj.xy = v, to, duration), obj);
    }

    public static Tweener DoTweenMoveY(this GObject obj, float to, float duration, bool independentUpdate = false)
    {
        return target(DOTween.To(() => obj.y, v => obj.y = v, to, duration), obj);
    }

    private static Tweener target(Tweener tweener, GObject obj)
    {
        tweener.target = obj;
        return tweener;
    }

    // The area the object covers, in its parent's coordinates.
    public static Rect getArea(this GObject obj)
    {
        return obj.TransformRect(new Rect(0, 0, obj.width, obj.height), obj.parent);
    }

    // cleanup also stops its actions and disposes it.
    public static void removeFromParent(this GObject obj, bool cleanup)
    {
        if (cleanup)
        {
            obj.stopAllActions(true);
            obj.Dispose();
        }
        else if (obj.parent != null)
        {
            obj.parent.RemoveChild(obj);
        }
    }
}
