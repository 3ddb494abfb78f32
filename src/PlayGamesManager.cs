using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// 
/// interacts with google play games api (leaderboard, achievement...)
/// 
/// 
/// </summary>
public class PlayGamesManager
{
	// 외부 api의 처리에 따라 다음 처리를 하기 위해 api가 끝날 때 까지 대기할 수 있도록 플래그가 필요
	private bool _waitingLogin;
	private System.Collections.Generic.List<PlayGamesManagerListener> _listenerList = new System.Collections.Generic.List<PlayGamesManagerListener>();

	// 플레이어가 로그인/로그아웃 했는지 PlayerPrefs에 기록한다.

	// use this for PlayGamesManager.Instance.method() to access method
	// Instance is referenced once in Unity, then this object is permanent.
	public static PlayGamesManager Instance = new PlayGamesManager();

	/// <summary>
	/// Private, so Activate runs once, when the static Instance is created.
	/// </summary>
	private PlayGamesManager ()
	{
		// initialize google play games api
		PlayGamesPlatform.Activate ();
	}

	/// <summary>
	/// 아무 역할도 없는 함수.
	/// </summary>
	public void ForceLink ()
	{
	}



	/// <summary>
	/// add new listener to listeners
	/// </summary>
	public void AddListener (PlayGamesManagerListener listener)
	{
		_listenerList.Add (listener);
	}

	/// <summary>
	/// remove listener from listeners
	/// </summary>
	public void RemoveListener (PlayGamesManagerListener listener)
	{
		_listenerList.Remove (listener);
	}

	public void SignIn ()
	{
		// 플래그가 있으므로 자동로그인 시 여러번 요청이 들어가도 API는 한번만 실행
		// 로그인 했는데 로그인 요청이 들어가면 곤란
		if (!_waitingLogin) {
			// 이 부분에서는 로그인 하기 전에 서비스 가용여부를 확인. (미리하면 로그인 하기 전이라 실패실패실패가 나서 귀찮음)
			_waitingLogin = true;
			// The flag keeps repeated calls from starting a second Authenticate while one is
			// pending. A user who is already signed in just clears it.
			if (Social.Active.localUser.authenticated) {
				_waitingLogin = false;
			} else {
				Social.localUser.Authenticate ((bool success) => {
					// Stores 1 in autologin after success and 0 after failure. The flag clears
					// only here, so SignIn and SignOut do nothing until the callback returns.
					if (success == true) {
						// 자동로그인  true
						PlayerPrefs.SetInt ("autologin", 1);
					} else {
						// 비로그인으로 처리
						// 자동로그인 false
						PlayerPrefs.SetInt ("autologin", 0);
					}
					PlayerPrefs.Save ();
					_waitingLogin = false;
					foreach (PlayGamesManagerListener listener in _listenerList.ToArray ()) {
						listener.OnSignIn (success);
					}
				});
			}
		}
	}

	public void SignOut()
	{
		// Sign-out is skipped while a sign-in is still pending.
		if (Social.Active.localUser.authenticated && !_waitingLogin) {
			((PlayGamesPlatform)Social.Active).SignOut ();
			PlayerPrefs.SetInt ("autologin", 0);
			PlayerPrefs.Save ();
		}
	}

	public bool IsWaitingLogin ()
	{
		return _waitingLogin;
	}

	/// <summary>
	/// These calls return 0 when the request is sent and -1 when not signed in. The result
	/// callbacks are ignored, so 0 does not mean the post succeeded.
	/// </summary>
	public int PostLeaderboard(string leaderboardId, long score)
	{
        Debug.Log("Post leaderboard " + score);
		if (Social.Active.localUser.authenticated) {
			Social.ReportScore (score, leaderboardId, success => {
			});
			return 0;
		}
		return -1;
	}

	/// <summary>
	/// step is added to the incremental achievement's current count.
	/// </summary>
	public int IncreaseAchievement (string achievementId, int step)
	{
		if (Social.Active.localUser.authenticated) {
			((PlayGamesPlatform)Social.Active).IncrementAchievement (achievementId, step, (bool success) => {
			});
			return 0;
		}
		return -1;
	}

	public int UnlockAchievement (string achievementId)
	{
		if (Social.Active.localUser.authenticated) {
			// 100.0 reports full progress, which unlocks the achievement.
			Social.ReportProgress (achievementId, 100.0, (bool success) => {
			});
			return 0;
		}
		return -1;
	}

	public int ShowLeaderboard ()
	{
		if (Social.Active.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
			return 0;
		}
		return -1;
	}

	public int ShowAchievement ()
	{
		if (Social.Active.localUser.authenticated) {
			Social.ShowAchievementsUI ();
			return 0;
		}
		return -1;
	}
}
