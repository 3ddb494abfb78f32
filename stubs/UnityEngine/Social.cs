// Stand-in for the Unity engine's social API (Social, ISocialPlatform, ILocalUser), which hands
// each call to Social.Active, and for its local notifications, which are kept in a list and
// printed, as there is no device here.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Null until assigned here; Unity falls back to a built-in platform.
		/// </summary>
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Active.ReportScore (score, board, callback);
		}

		public static void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress (achievementID, progress, callback);
		}

		public static void ShowLeaderboardUI ()
		{
			Active.ShowLeaderboardUI ();
		}

		public static void ShowAchievementsUI ()
		{
			Active.ShowAchievementsUI ();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore (long score, string board, Action<bool> callback);

		void ReportProgress (string achievementID, double progress, Action<bool> callback);

		void ShowLeaderboardUI ();

		void ShowAchievementsUI ();
	}
}

namespace UnityEngine.iOS
{
	public sealed class LocalNotification
	{
		public DateTime fireDate;
		public string alertBody;
	}

	public static class NotificationServices
	{
		public static List<LocalNotification> scheduledLocalNotifications = new List<LocalNotification> ();

		/// <summary>
		/// Only stores and prints the notification; Unity schedules it on the device.
		/// </summary>
		public static void ScheduleLocalNotification (LocalNotification notification)
		{
			scheduledLocalNotifications.Add (notification);
			Console.WriteLine ("Notification at " + notification.fireDate + ": " + notification.alertBody);
		}

		public static void CancelAllLocalNotifications ()
		{
			scheduledLocalNotifications.Clear ();
			Console.WriteLine ("Notifications cancelled");
		}
	}
}
