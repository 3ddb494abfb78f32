using System;
using UnityEngine.iOS;

public class LocalNotificationManager
{
	/// <summary>
	/// On schedules the reminder a day ahead; off cancels all scheduled notifications.
	/// </summary>
	public static void ToggleSetting (bool on)
	{
		if (on)
		{
			LocalNotification notification = new LocalNotification ();
			notification.fireDate = DateTime.Now.AddDays (1);
			notification.alertBody = GameValue.notificationMessage;
			NotificationServices.ScheduleLocalNotification (notification);
		}
		else
		{
			NotificationServices.CancelAllLocalNotifications ();
		}
	}
}
