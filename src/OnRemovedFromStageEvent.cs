/// <summary>
/// A callback type that takes no arguments and returns nothing, for removal from the stage.
/// </summary>
public delegate void OnRemovedFromStageEvent();
