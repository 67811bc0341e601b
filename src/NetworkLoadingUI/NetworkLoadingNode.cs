/*
 * Overlay shown while waiting on the network. Setting show to true makes it visible on the
 * "hideAnimation" page and schedules a single switch to "showAnimation" after _delay seconds, so
 * short waits never show the animation. Setting it to false hides it and cancels the pending
 * switch, and Dispose cancels it as well.
 */
using FairyGUI;

namespace NetworkLoadingUI
{
	public class NetworkLoadingNode : GComponent
	{
		#region variables
		private float _delay = 0.5f;
		private bool _show = false;

		public Controller status;
		public GGraph background;
		public GMovieClip animation;
		public const string URL = "ui://q0j8thlf9s0s1";
		#endregion
		#region Interface

		public bool show
		{
			get { return _show; }
			set {
				// Repeated sets of the same value are ignored, so a second true neither restarts
				// the delay nor adds a second timer.
				if (_show == value)
				{
					return;
				}
				// The branch tests the old value: true means it is being hidden, false means it is
				// being shown.
				if (_show)
                {
					Timers.inst.Remove(ShowAnimation);
                } else
                {
					// Repeat count 1 makes the timer fire once, after 0.5 s.
					Timers.inst.Add(_delay, 1, ShowAnimation);
					HideAnimation();
				}
				this._show = value;
				this.visible = this._show;
			}
		}
		
        private void ShowAnimation(object param)
		{
				status.selectedPage = "showAnimation";
		}

        private void HideAnimation()
		{
			status.selectedPage = "hideAnimation";
		}

		//Constructor, do not move
		public override void ConstructFromResource()
		{
			base.ConstructFromResource();
			Awake();
		}

		// Destructor, do not move
		public override void Dispose()
		{
			OnDestroy();
			base.Dispose();
		}

		private void Awake()
		{
		}

		private void OnDestroy()
		{
			// Cancels a pending switch so the timer cannot call into a disposed component.
			Timers.inst.Remove(ShowAnimation);
		}
		#endregion

		public static NetworkLoadingNode CreateInstance()
		{
			return (NetworkLoadingNode)UIPackage.CreateObject("NetworkLoadingUI", "NetworkLoadingNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			background = (GGraph)GetChildAt(0);
			animation = (GMovieClip)GetChildAt(1);
		}
	}
}
