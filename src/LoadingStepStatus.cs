/// <summary>
/// Three loading step states, from LoadingStepBegin (0, the default) to LoadingStepComplete (2).
/// </summary>
public enum LoadingStepStatus
{
	LoadingStepBegin,
	LoadingStepWaiting,
	LoadingStepComplete,
}
