using FairyGUI;

// A popup window seen apart from the type of its main node.
public interface IPopupWindow
{
    GComponent MainNode { get; }
    string ResourceName { get; }
    bool HasBackgroundAlphaChannel { get; }
    float BackgroundAlpha { get; }
    bool OnShowWindow { get; }
    bool CanQuit();
    void CloseWindowDoEvent(OnRemovedFromStageEvent removedFromStageEvent = null);
}
