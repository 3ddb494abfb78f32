/*
 * Checks PlayGamesManager against PlayGamesPlatform: sign-in results reach the listeners and set
 * autologin, sign-out stops the main menu from signing in again, and posts reach the platform's
 * report list only while signed in, including those the game makes on hints, level ends and
 * chapter ends.
 */
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PlayGamesTests : SceneTest
{
	/// <summary>
	/// Records each sign-in result it is told of.
	/// </summary>
	class Listener : PlayGamesManagerListener
	{
		public List<bool> _results = new List<bool> ();

		public void OnSignIn (bool success)
		{
			_results.Add (success);
		}
	}

	static List<string> Reports { get { return PlayGamesPlatform.Instance._reports; } }

	[Fact]
	public void SignInStoresAutologinAndTellsTheListeners ()
	{
		Listener listener = new Listener ();
		PlayGamesManager.Instance.AddListener (listener);
		PlayGamesPlatform.__refuseSignIn = true;
		// A refused sign-in stores autologin 0 and tells the listener false; a second sign-in
		// while signed in tells it nothing more, so the list is false, true.
		PlayGamesManager.Instance.SignIn ();
		Assert.Equal (0, PlayerPrefs.GetInt ("autologin", 1));
		Assert.False (Social.localUser.authenticated);

		PlayGamesPlatform.__refuseSignIn = false;
		PlayGamesManager.Instance.SignIn ();
		Assert.Equal (1, PlayerPrefs.GetInt ("autologin"));
		PlayGamesManager.Instance.SignIn ();
		Assert.False (PlayGamesManager.Instance.IsWaitingLogin ());
		Assert.Equal (new[] { false, true }, listener._results);

		// A removed listener hears nothing from later sign-ins.
		PlayGamesManager.Instance.RemoveListener (listener);
		PlayGamesManager.Instance.SignOut ();
		PlayGamesManager.Instance.SignIn ();
		Assert.Equal (2, listener._results.Count);
	}

	[Fact]
	public void SignOutKeepsTheMainMenuFromSigningInAgain ()
	{
		Scenes.Open ("MainMenu");
		Assert.True (Social.localUser.authenticated);
		PlayGamesManager.Instance.SignOut ();
		Assert.False (Social.localUser.authenticated);
		Assert.Equal (0, PlayerPrefs.GetInt ("autologin"));
		Scenes.Open ("MainMenu");
		Assert.False (Social.localUser.authenticated);
	}

	static int[] PostAll ()
	{
		PlayGamesManager manager = PlayGamesManager.Instance;
		return new[] { manager.PostLeaderboard ("board", 7), manager.IncreaseAchievement ("steps", 2), manager.UnlockAchievement ("done"), manager.ShowLeaderboard (), manager.ShowAchievement () };
	}

	[Fact]
	public void PostsReachThePlatformOnlyWhenSignedIn ()
	{
		// Every post returns -1 and reports nothing while signed out, and 0 once signed in,
		// reported in call order; unlocking is reported as progress 100.
		Assert.Equal (new[] { -1, -1, -1, -1, -1 }, PostAll ());
		Assert.Empty (Reports);
		PlayGamesManager.Instance.SignIn ();
		Assert.Equal (new[] { 0, 0, 0, 0, 0 }, PostAll ());
		Assert.Equal (new[] { "score 7 on board", "increment steps by 2", "progress done 100", "show leaderboard", "show achievements" }, Reports);
	}

	[Fact]
	public void TheGamePostsHintsLevelEndsAndChapterEnds ()
	{
		PlayGamesManager.Instance.SignIn ();
		Scenes.Open ("Level0101");
		GameMenuController menu = Find<GameMenuController> (GameValue.gameMenuController);
		menu.GUI_ConfirmBuyHints ();
		Assert.Contains ("increment YOUR_ACHIEVEMENT_ID_HINTS_20 by 1", Reports);
		// A level end reports the 100-coin reward to the crystal achievement, a score of 1 and the
		// level-end achievement; ending Level0109 also reports the entry at index 1 of
		// achievementChapter.
		menu.GUI_CheatLevel ();
		Engine.Frame ();
		Assert.Contains ("increment YOUR_ACHIEVEMENT_ID_CRYSTAL_1000 by 100", Reports);
		Assert.Contains ("score 1 on YOUR_LEADERBOARD_ID", Reports);
		Assert.Contains ("progress YOUR_ACHIEVEMENT_ID_LEVEL_END 100", Reports);

		Scenes.Open ("Level0109");
		Find<GameMenuController> (GameValue.gameMenuController).GUI_CheatLevel ();
		Engine.Frame ();
		Assert.Contains ("progress " + GameValue.achievementChapter [1] + " 100", Reports);
	}
}
