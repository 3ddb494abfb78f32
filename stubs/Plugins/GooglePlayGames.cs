// Stand-in for the Google Play Games plug-in, a sign-in service: sign-in succeeds at once unless a
// test refuses it (host side), and what is reported is kept in memory and printed, each callback
// answering true. The types that the vendored plug-in files name are declared with no members.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();

		/// <summary>
		/// Host side: a test sets it so that sign-in fails; the reports that reached the platform.
		/// </summary>
		public static bool __refuseSignIn;
		public List<string> _reports = new List<string> ();
		LocalUser _localUser = new LocalUser ();

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return _localUser; } }

		public void SignOut ()
		{
			_localUser.authenticated = false;
			Report ("sign out");
		}

		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback)
		{
			Report ("increment " + achievementID + " by " + steps);
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			Report ("score " + score + " on " + board);
			callback (true);
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> callback)
		{
			Report ("progress " + achievementID + " " + progress);
			callback (true);
		}

		public void ShowLeaderboardUI ()
		{
			Report ("show leaderboard");
		}

		public void ShowAchievementsUI ()
		{
			Report ("show achievements");
		}

		void Report (string report)
		{
			_reports.Add (report);
			Debug.Log ("Play Games: " + report);
		}

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }

			public void Authenticate (Action<bool> callback)
			{
				authenticated = !__refuseSignIn;
				Debug.Log ("Play Games: sign in " + (authenticated ? "succeeded" : "failed"));
				callback (authenticated);
			}
		}
	}
}

namespace GooglePlayGames.OurUtils
{
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi
{
	public class CommonStatusCodes
	{
	}

	public class PlayerStats
	{
	}

	public class ResponseStatus
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public class EndpointDetails
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
	}

	public class Stats_LoadPlayerStatsResultObject
	{
	}
}
