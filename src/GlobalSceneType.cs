/// <summary>
/// Global scene types; None is 0, the unset value, and SceneTypeEdu is 1.
/// </summary>
public enum GlobalSceneType
{
	None,
	SceneTypeEdu,
}
