// Stand-in for UTNotifications (local and push notifications): keeps what is scheduled and cancelled, for a test to read.
// No notification is shown, clicked or received here, and there is no push provider to register with.
using System.Collections.Generic;

namespace UTNotifications
{
	public delegate void OnSendRegistrationIdHandler(string providerName, string registrationId);
	public delegate void OnNotificationClickedHandler(ReceivedNotification notification);
	public delegate void OnNotificationsReceivedHandler(IList<ReceivedNotification> receivedNotifications);

	public class Button
	{
	}

	public class ReceivedNotification
	{
		public readonly int id;
		public readonly string title;
		public readonly string text;

		public ReceivedNotification(int id, string title, string text)
		{
			this.id = id;
			this.title = title;
			this.text = text;
		}
	}

	// A notification as scheduled: it first fires after triggerInSeconds, then every intervalSeconds.
	public class ScheduledNotification : ReceivedNotification
	{
		public readonly int triggerInSeconds;
		public readonly int intervalSeconds;

		public ScheduledNotification(int triggerInSeconds, int intervalSeconds, string title, string text, int id) : base(id, title, text)
		{
			this.triggerInSeconds = triggerInSeconds;
			this.intervalSeconds = intervalSeconds;
		}
	}

	public class Manager
	{
		private static readonly Manager _instance = new Manager();

		public static Manager Instance { get { return _instance; } }

		public event OnSendRegistrationIdHandler OnSendRegistrationId;
		public event OnNotificationClickedHandler OnNotificationClicked;
		public event OnNotificationsReceivedHandler OnNotificationsReceived;

		// What is scheduled now, and the ids cancelled so far (-1 for a "cancel all").
		public readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();
		public readonly List<int> cancelled = new List<int>();
		public bool initialized { get; private set; }
		public int badge { get; private set; }
		private bool _enabled = true;

		public bool Initialize(bool willHandleReceivedNotifications, int startId = 0, bool incrementalId = false)
		{
			initialized = true;
			return true;
		}

		public bool NotificationsEnabled()
		{
			return _enabled;
		}

		public bool NotificationsAllowed()
		{
			return true;
		}

		public void SetNotificationsEnabled(bool enabled)
		{
			_enabled = enabled;
		}

		public void SetBadge(int badgeNumber)
		{
			badge = badgeNumber;
		}

		public void CancelAllNotifications()
		{
			scheduled.Clear();
			cancelled.Add(-1);
		}

		public void CancelNotification(int id)
		{
			scheduled.RemoveAll(item => item.id == id);
			cancelled.Add(id);
		}

		public void ScheduleNotificationRepeating(int triggerInSeconds, int intervalSeconds, string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1, ICollection<Button> buttons = null)
		{
			scheduled.RemoveAll(item => item.id == id);
			if (_enabled)
				scheduled.Add(new ScheduledNotification(triggerInSeconds, intervalSeconds, title, text, id));
		}
	}
}
