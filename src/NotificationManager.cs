/*
 * Manages one repeating local login reminder through the UTNotifications plugin. Awake subscribes
 * to the plugin's registration, click and receive events. When notifications are allowed, it also
 * initializes the plugin and cancels pending notifications. Scheduling, registration and handling
 * a login notification all go through ScheduleLogin, which cancels the old reminder before
 * creating a new one, so only one exists at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class UTNotificationId
{
    public const int Login = 1;
}

public sealed class NotificationManager : SingletonData<NotificationManager>
{
    /// <summary>
    /// Passed as both the first delay and the repeat interval of the login reminder.
    /// </summary>
    private const int LocalNotificationLoginTime = 43200;

    /// <summary>
    /// Holds a clicked notification until HandleClickNotification processes and clears it, so each
    /// click is handled once.
    /// </summary>
    private UTNotifications.ReceivedNotification _clickedNotification;

    public void HandleLogin()
    {
        if (!GetNotificationsAllowed())
        { return; }

        OnDidRegisterLocalNotification();
        HandleClickNotification();
    }
	
	public void HandleClickNotification()
	{
		if (_clickedNotification == null)
		{ return; }
		
		ReceiveNotification(_clickedNotification);
		_clickedNotification = null;
	}
    
    public void ScheduleLogin()
    {
        CancelNotification(UTNotificationId.Login);
        // The localized format string gets FoodDataHandler's main scene output as its argument.
        string contentStr = string.Format(Common.LocalizedStringForKey("LocalNotificationContentLogin{0}"), DataHandler<FoodDataHandler>.Instance.mainSceneOutput);
        CreateScheduledNotifications(LocalNotificationLoginTime, string.Empty, contentStr, UTNotificationId.Login);
    }

    public void ReceiveNotification(UTNotifications.ReceivedNotification notification)
    {
        Debug.Log("NotificationManager.ReceiveNotification : " + notification.id);

        // Only the login id triggers work, which reschedules the reminder; other ids are ignored.
        switch (notification.id)
        {
            case UTNotificationId.Login:
                ScheduleLogin();
                break;
            default:
                break;
        }
    }

    public void OnDidRegisterLocalNotification()
    {
        ScheduleLogin();
    }

    public void Register()
    {
    }

	protected override void OnInit()
	{
}

	public void Awake()
    {
        UTNotifications.Manager instance = UTNotifications.Manager.Instance;

        instance.OnSendRegistrationId += SendRegistrationId;
        instance.OnNotificationClicked += OnNotificationClicked;
		instance.OnNotificationsReceived += OnNotificationsReceived;

        // Cancels every pending notification at start; HandleLogin or a registration schedules the
        // reminder again.
        if (GetNotificationsAllowed())
        {
            Initialize();
            CancelAllNotifications();
        }
    }

    private void Initialize()
    {
        UTNotifications.Manager instance = UTNotifications.Manager.Instance;

        bool isOk = instance.Initialize(true, 0, false);
        Debug.Log("NotificationManager.UTNotifications Initialize: " + isOk);

        bool isEnabled = instance.NotificationsEnabled();
        Debug.Log("NotificationManager.UTNotifications enabled: " + isEnabled);
		
		// The badge is reset only when the plugin initialized.
		if (isOk) {
			SetBadge(0);
		}
    }

    private void SetBadge(int count)
    {
        UTNotifications.Manager.Instance.SetBadge(count);
    }

    public bool GetNotificationsAllowed()
    {
        return UTNotifications.Manager.Instance.NotificationsAllowed();
    }
    
    /// <summary>
    /// Called by the plugin with a push registration; it logs the derived device identifier and
    /// reschedules the login reminder.
    /// </summary>
    private void SendRegistrationId(string providerName, string registrationId)
    {
        string GlobalUniqueIdentifier = ModuleManager.GenerateGlobalUniqueIdentifier();
        Debug.Log("NotificationManager.Identifier " + GlobalUniqueIdentifier + " providerName " + providerName + " registrationId " + registrationId);

        OnDidRegisterLocalNotification();
    }

    private void OnNotificationClicked(UTNotifications.ReceivedNotification notification)
    {
        _clickedNotification = notification;
        Debug.Log("NotificationManager.Click Notification id: " + _clickedNotification.id);

        HandleClickNotification();
    }

    private void OnNotificationsReceived(IList<UTNotifications.ReceivedNotification> receivedNotifications)
    {
        // Only the first notification in the batch is handled.
        if (receivedNotifications.Count > 0)
        {
            UTNotifications.ReceivedNotification notification = receivedNotifications[0];
            Debug.Log("NotificationManager.OnNotificationsReceived id: " + notification.id);

            ReceiveNotification(notification);
        }
    }

    public void UnregistersNotification()
    {
		UTNotifications.Manager.Instance.SetNotificationsEnabled(false);
    }

    /// <summary>
    /// Also resets the badge to zero after cancelling.
    /// </summary>
    public void CancelAllNotifications()
    {
        UTNotifications.Manager.Instance.CancelAllNotifications();
		SetBadge(0);
        Debug.Log("NotificationManager.CancelAllNotifications");
    }

    public void CancelNotification(int id)
    {
        // Returns silently when notifications are not allowed, as CreateScheduledNotifications
        // also does.
        if (!GetNotificationsAllowed())
            return;

        UTNotifications.Manager.Instance.CancelNotification(id);
    }

    private void RegisterNotifications()
    {
        Initialize();
    }

    public void CreateScheduledNotifications(int time, string title, string text, int id)
    {
        Debug.Log("NotificationManager.CreateScheduledNotifications in time: " + time);

        if (!GetNotificationsAllowed())
            return;

        // The title argument is replaced by the localized app name, and the text is looked up
        // again through LocalizedStringForKey.
        title = Common.LocalizedStringForKey("AppName", true);
        Debug.Log("NotificationManager.Manager.Instance.ScheduleNotification in time: " + time);
		UTNotifications.Manager.Instance.ScheduleNotificationRepeating(time, time, title, Common.LocalizedStringForKey(text, false), id, null,"default", 1, null);
    }

    public bool HasRegisterNotification()
    {
        return GetNotificationsAllowed();
    }
}
