/*
 * Six ways a food touch can end; Circle is 0, the default.
 */
namespace SimpleStateMachine
{
	public enum FoodTouchOverStatus
	{
		Circle,
		Trash,
		RollBack,
		Move,
		Compound,
		Exchange,
	}
}
