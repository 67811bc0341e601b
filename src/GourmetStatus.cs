/*
 * Seven gourmet states, from Lock (0, the default) to Over (6).
 */
namespace IRGame
{
	public enum GourmetStatus
	{
		Lock,
		Check,
		Start,
		Prepare,
		StayPrepare,
		Stay,
		Over,
	}
}
