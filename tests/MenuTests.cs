/*
 * Checks the in-level menu: pause, tutorial, paid hints, rewarded ads, the back key, fades before
 * scene changes, the rate popup, the cheat and the screen fader. Open refreshes _menu because a
 * scene load replaces the controller, and FadeEnd finishes a fade-triggered load the same way.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	GameMenuController _menu;

	public MenuTests ()
	{
		Open ("Level0101");
	}

	void Open (string sceneName)
	{
		Scenes.Open (sceneName);
		_menu = Find<GameMenuController> (GameValue.gameMenuController);
	}

	[Fact]
	public void PauseStopsBlockInputAndDeselectsUntilResume ()
	{
		Block blockA = Find<Block> ("BlockA");
		// Pressing on BlockA selects it; pausing, then releasing, leaves it deselected, and a drag
		// leaves it in place until the game is resumed and a frame has passed.
		Mouse (Top (1, 1), true);
		Assert.True (blockA.GetComponentInChildren<cakeslice.Outline> ().enabled);
		_menu.GUI_GamePause ();
		Mouse (Top (1, 1), false);
		Assert.False (blockA.GetComponentInChildren<cakeslice.Outline> ().enabled);
		Drag (Top (1, 1), Top (0, 1));
		Assert.Equal (Scenes.Cell (1, 1), blockA.transform.position);

		_menu.GUI_GameResume ();
		Engine.Frame ();
		Drag (Top (1, 1), Top (0, 1));
		Assert.Equal (Scenes.Cell (0, 1), blockA.transform.position);
	}

	[Fact]
	public void TutorialShowsItsLinesOnceUnlessAlwaysOn ()
	{
		Assert.Equal ("Drag the block onto its switch", Text ("TutorialText"));
		Assert.Equal ("Tutorial.Show", State (GameValue.gameMenuController, "Tutorial"));
		// The two tutorial lines show once; hiding stores 0 under TutorialLevel0101, so the
		// reopened level shows no text and no tutorial state.
		_menu.GUI_TutorialNext ();
		Assert.Equal ("Tap a block twice to turn it", Text ("TutorialText"));
		_menu.GUI_TutorialNext ();
		Assert.Equal ("Tutorial.Hide", State (GameValue.gameMenuController, "Tutorial"));
		Assert.Equal (0, PlayerPrefs.GetInt ("TutorialLevel0101", 1));

		Open ("Level0101");
		Assert.Equal ("", Text ("TutorialText"));
		Assert.Null (State (GameValue.gameMenuController, "Tutorial"));

		// With _tutorialAlwaysOn the stored 0 is ignored: an instantiated copy shows the first
		// line after a frame, on its own animator.
		_menu._tutorialAlwaysOn = true;
		GameObject menu = Object.Instantiate (_menu.gameObject, null);
		Engine.Frame ();
		Assert.Equal ("Drag the block onto its switch", Text ("TutorialText"));
		Assert.Equal ("Tutorial.Show", menu.GetComponent<Animator> ()._states ["Tutorial"]);
	}

	[Fact]
	public void HintsAreBoughtWithCoinsAndPagedWithinThoseBought ()
	{
		_menu.GUI_ShowHints ();
		Assert.Equal ("HintsPopup.PopupShow", State (GameValue.gameMenuController, "HintsPopup"));
		// One coin short of the price opens the no-coin popup and charges nothing.
		PlayerPrefs.SetInt ("UmbraCoin", GameValue.hintsCoinPrice - 1);
		_menu.GUI_ConfirmBuyHints ();
		Assert.Equal ("HintsPopup.NoCoinShow", State (GameValue.gameMenuController, "HintsPopup"));
		Assert.Equal (GameValue.hintsCoinPrice - 1, PlayerPrefs.GetInt ("UmbraCoin"));

		PlayerPrefs.SetInt ("UmbraCoin", 1000);
		_menu.GUI_ConfirmBuyHints ();
		Assert.Equal (1000 - GameValue.hintsCoinPrice, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.True (Find<Transform> ("Hint1").gameObject.activeSelf);
		Assert.False (Find<Transform> ("Hint2").gameObject.activeSelf);
		Assert.Equal ("1/2", Text ("HintsText"));

		_menu.GUI_NextHints ();
		Assert.Equal ("HintsPopup.PopupShow", State (GameValue.gameMenuController, "HintsPopup"));
		Assert.Equal ("1/2", Text ("HintsText"));
		_menu.GUI_PrevHints ();
		Assert.Equal ("1/2", Text ("HintsText"));
		Assert.True (Find<Transform> ("Hint1").gameObject.activeSelf);
		_menu.GUI_HideAllHints ();
		Assert.False (Find<Transform> ("Hint1").gameObject.activeSelf);
	}

	[Fact]
	public void AFinishedRewardedVideoGivesCoinsAndOthersGiveNothing ()
	{
		Advertisement.__ready = false;
		_menu.CheckAds ();
		Assert.False (Find<Transform> ("VideoAdsButton").gameObject.activeSelf);

		Advertisement.__ready = true;
		// A finished video adds 250 coins (1000 to 1250); skipped or failed ones add nothing and
		// show the fail message, the text being cleared first so each pass must write it again.
		_menu.ShowRewardedAd ();
		Assert.Equal (1250, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.Equal (GameValue.videoAdsFinishMessage, Text ("VideoPopupText"));
		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			_menu._videoPopupText.text = "";
			Advertisement.__result = result;
			_menu.ShowRewardedAd ();
			Assert.Equal (1250, PlayerPrefs.GetInt ("UmbraCoin"));
			Assert.Equal (GameValue.videoAdsFailMessage, Text ("VideoPopupText"));
		}
	}

	[Fact]
	public void EscapePlaysTheBackKeyActionOnce ()
	{
		// The back-key action is played once and then forgotten: escape does nothing before one is
		// set and after it has been used.
		Escape ();
		Assert.Null (State (GameValue.gameMenuController, "Pause"));
		_menu.SetBackKeyAction ("Pause.Pause");
		Escape ();
		Assert.Equal ("Pause.Pause", State (GameValue.gameMenuController, "Pause"));
		Find<Animator> (GameValue.gameMenuController)._states.Clear ();
		Escape ();
		Assert.Null (State (GameValue.gameMenuController, "Pause"));

		_menu.SetBackKeyActionOnHintsPopupHide ();
		Escape ();
		Assert.Equal ("Pause.Pause", State (GameValue.gameMenuController, "Pause"));

		// In animator state 1 the tutorial back-key action moves the tutorial to its second line.
		Find<Animator> (GameValue.gameMenuController).SetInteger ("state", 1);
		_menu.SetBackKeyActionTutorial ();
		Escape ();
		Assert.Equal ("Tap a block twice to turn it", Text ("TutorialText"));
	}

	/// <summary>
	/// Ends a fade-triggered load: the fader starts it, a frame activates it, and _menu is found
	/// again, becoming null in a scene with no game menu.
	/// </summary>
	void FadeEnd ()
	{
		Find<ScreenFader> ("ScreenFader").ExecuteLoadLevel ();
		Engine.Frame ();
		_menu = GameObject.Find (GameValue.gameMenuController)?.GetComponent<GameMenuController> ();
	}

	[Fact]
	public void SceneChangesWaitForTheFadeEnd ()
	{
		// The retry changes scenes only once the fade ends; the old controller is then destroyed
		// and Level0101 is loaded again.
		_menu.GUI_Retry ();
		Engine.Frame ();
		GameMenuController first = _menu;
		FadeEnd ();
		Assert.False (first);
		Assert.Equal ("Level0101", SceneManager.GetActiveScene ().name);

		PlayerPrefs.SetInt ("TutorialLevel0102", 0);
		// Loading the next level deletes the TutorialLevel0102 key at once.
		_menu.GUI_LoadNextLevel ();
		Assert.False (PlayerPrefs.HasKey ("TutorialLevel0102"));
		FadeEnd ();
		Assert.Equal ("Level0102", SceneManager.GetActiveScene ().name);

		Open ("Level0209");
		// After Level0209 the next scene is the main menu opened on chapter index 1 (The
		// Sanctuary), while going back from Level0105 opens it on index 0 after a black fade-in.
		_menu.GUI_LoadNextLevel ();
		FadeEnd ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, PagedScroll.__lastStage);
		Assert.Equal ("The Sanctuary", Text ("StageName"));

		Open ("Level0105");
		_menu.BackToLevlSelect ();
		Assert.Equal ("Fader.ScreenBlackFadeIn", State (GameValue.gameMenuController, "Fader"));
		FadeEnd ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Assert.Equal (0, PagedScroll.__lastStage);
	}

	[Fact]
	public void RatePopupShowsOnceOnTheFifthSceneOrOnLevelNine ()
	{
		// No popup on the first scene; four more opens make five and show it, once only. With the
		// count reset to 0, Level0109 shows it anyway.
		_menu.ShowRatePopup ();
		Assert.Null (State (GameValue.gameMenuController, "RatePopup"));
		for (int i = 0; i < 4; i++)
			Open ("Level0101");
		_menu.ShowRatePopup ();
		Assert.Equal ("RatePopup.PopupShow", State (GameValue.gameMenuController, "RatePopup"));
		Find<Animator> (GameValue.gameMenuController)._states.Clear ();
		_menu.ShowRatePopup ();
		Assert.Null (State (GameValue.gameMenuController, "RatePopup"));

		GameMenuController.__sceneCount = 0;
		Open ("Level0109");
		_menu.ShowRatePopup ();
		Assert.Equal ("RatePopup.PopupShow", State (GameValue.gameMenuController, "RatePopup"));
	}

	[Fact]
	public void CheatEndsTheLevelOnlyInDevelopmentButTheCheatButtonAlways ()
	{
		// CheatGameEnd pays the 100-coin level reward only in a developer build or the editor;
		// GUI_CheatLevel pays it in a store build too.
		_menu.CheatGameEnd ();
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));
		Application.installMode = ApplicationInstallMode.DeveloperBuild;
		_menu.CheatGameEnd ();
		Assert.Equal (1100, PlayerPrefs.GetInt ("UmbraCoin"));
		Application.installMode = ApplicationInstallMode.Store;
		Application.isEditor = true;
		_menu.CheatGameEnd ();
		Assert.Equal (1200, PlayerPrefs.GetInt ("UmbraCoin"));
		Application.isEditor = false;
		_menu.GUI_CheatLevel ();
		Assert.Equal (1300, PlayerPrefs.GetInt ("UmbraCoin"));
	}

	[Fact]
	public void ScreenFaderShowsItsImageAndSetsTheFadeState ()
	{
		ScreenFader fader = Find<ScreenFader> ("ScreenFader");
		Assert.False (fader.GetComponent<Image> ().enabled);
		// Each fade enables the image and sets state 1 to 4: white out, white in, black out, black
		// in. The start components set 3 and 1 after a frame, a black and a white fade-out.
		fader.WhiteFadeOut ();
		Assert.True (fader.GetComponent<Image> ().enabled);
		Assert.Equal (1, fader.GetComponent<Animator> ().GetInteger ("state"));
		fader.WhiteFadeIn ();
		Assert.Equal (2, fader.GetComponent<Animator> ().GetInteger ("state"));
		fader.BlackFadeOut ();
		Assert.Equal (3, fader.GetComponent<Animator> ().GetInteger ("state"));
		fader.BlackFadeIn ();
		Assert.Equal (4, fader.GetComponent<Animator> ().GetInteger ("state"));

		GameObject black = new GameObject ("Black", typeof(Image), typeof(Animator), typeof(ScreenFaderBlackStart));
		GameObject white = new GameObject ("White", typeof(Image), typeof(Animator), typeof(ScreenFaderWhiteStart));
		Engine.Frame ();
		Assert.Equal (3, black.GetComponent<Animator> ().GetInteger ("state"));
		Assert.Equal (1, white.GetComponent<Animator> ().GetInteger ("state"));
	}
}
