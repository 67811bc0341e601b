using DG.Tweening;
using FairyGUI;

// Actions on FairyGUI objects, cocos2d style: DOTween sequences whose target is the object.
public static class FairyGUIAction
{
    // stopOthers first stops the actions already running on the object.
    public static Sequence CreateSequence(this GObject obj, bool stopOthers = false)
    {
        if (stopOthers)
        {
            stopAllActions(obj, false);
        }
        Sequence sequence = DOTween.Sequence();
        sequence.target = obj;
        return sequence;
    }

    public static void stopAllActions(this GObject obj, bool includeChildren)
    {
        DOTween.Kill(obj);
        GComponent component = obj as GComponent;
        if (includeChildren && component != null)
        {
            for (int i = 0; i < component.numChildren; i++)
            {
                stopAllActions(component.GetChildAt(i), true);
            }
        }
    }
}
