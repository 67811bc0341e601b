// Stand-in for the Fyber ad SDK behind the game's AdFyber*ModelData and AdTestModelData: an ad asked for is always
// there (on a later frame, after the delay asked for), and an ad shown plays to its end and is reported watched
// (on a later frame), unless a test's closeNextEarly has the player close it first. There is nothing to watch: no
// video, no screen.
using System;

namespace Fyber
{
	public class AdUnit
	{
		public AdUnit(string placementId)
		{
			PlacementId = placementId;
		}

		public string PlacementId { get; private set; }
		public bool IsAvailable { get; private set; }
		public int shownCount { get; private set; }
		// Set by a test: the next ad shown is closed before its end (reported not watched).
		public static bool closeNextEarly;

		// An ad was loaded (true) or could not be (false).
		public event Action<bool> OnAvailability;
		// The ad shown was closed: watched to its end (true) or not.
		public event Action<bool> OnFinish;

		public void Request(float delay = 0)
		{
			StandInFrames.Post(() =>
			{
				IsAvailable = true;
				if (OnAvailability != null)
					OnAvailability(true);
			}, delay);
		}

		public bool Show()
		{
			if (!IsAvailable)
				return false;
			IsAvailable = false;
			shownCount++;
			bool watched = !closeNextEarly;
			closeNextEarly = false;
			StandInFrames.Post(() => { if (OnFinish != null) OnFinish(watched); });
			return true;
		}
	}
}
