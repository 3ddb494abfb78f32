/*
 * Checks the main menu scene through its components: each test starts from a freshly opened
 * MainMenu, changes saved values, UI positions or static settings, runs engine frames and reads
 * back PlayerPrefs keys, texts, sprites and animator states. A level started from the menu becomes
 * active only after ScreenFader.ExecuteLoadLevel and a further Engine.Frame.
 */
using System;
using UnityEngine;
using UnityEngine.iOS;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : SceneTest
{
	readonly MainMenuController _menu;

	public MainMenuTests ()
	{
		Scenes.Open ("MainMenu");
		_menu = Find<MainMenuController> ("MainMenuController");
	}

	[Fact]
	public void FirstStartSetsUpTheSaveAndOpensOnlyChapterOne ()
	{
		// On a first start the save holds 1000 coins and keys for chapter 1 and its first level;
		// chapter 1 reads 0/9 with the Open sprite and chapter 2 reads Locked.
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.True (PlayerPrefs.HasKey ("Chapter01"));
		Assert.True (PlayerPrefs.HasKey ("Level0101"));
		Assert.Equal ("0/9", Find<ChapterSelectButton> ("01").GetStatus ());
		Assert.Equal ("Open", Find<Image> ("01").sprite.name);
		Assert.Equal ("Locked", Find<ChapterSelectButton> ("02").GetStatus ());
		Assert.Equal ("0/9", Text ("StageStatus"));
	}

	[Fact]
	public void ChapterScrollSnapsToTheNearestChapterAndReopensOnTheLastStage ()
	{
		PagedScroll scroll = Find<PagedScroll> ("Chapters");
		RectTransform content = Find<RectTransform> ("Chapters");
		// While dragging, the content keeps the position it is given and the selection follows the
		// nearest page: -400 is nearer -600 than 0, so chapter 2 is current.
		scroll.StartDrag ();
		content.anchoredPosition = new Vector2 (-400f, 0f);
		Engine.Frames (5);
		Assert.Equal (-400f, content.anchoredPosition.x);
		Assert.Equal ("The Sanctuary", Text ("StageName"));
		Assert.Equal ("Locked", Text ("StageStatus"));
		Assert.Equal (1.5f, Find<Transform> ("Dot2").localScale.x);
		Assert.Equal (1f, Find<Transform> ("Dot1").localScale.x);
		// After EndDrag the content eases toward the page: one frame leaves it strictly between
		// -400 and -600, and 60 frames bring it to -600 to one decimal place.
		scroll.EndDrag ();
		Engine.Frame ();
		Assert.InRange (content.anchoredPosition.x, -599f, -401f);
		Engine.Frames (60);
		Assert.Equal (-600f, content.anchoredPosition.x, 1);

		// With __lastStage 1 the menu opens directly on the second page, 1 × -600.
		PagedScroll.__lastStage = 1;
		Scenes.Open ("MainMenu");
		Assert.Equal (-600f, Find<RectTransform> ("Chapters").anchoredPosition.x);
		Assert.Equal ("The Sanctuary", Text ("StageName"));
	}

	[Fact]
	public void ChapterButtonsUnlockWithCoinsAndLoadUnlockedLevels ()
	{
		int price = GameValue.chapterUnlockCoinPrice;
		// A price above the 1000 coins makes the click change nothing; with 2000 coins the unlock
		// charges 1500, leaving 500. The static price is put back right after.
		GameValue.chapterUnlockCoinPrice = 1500;
		Find<ChapterSelectButton> ("02").OnClick ();
		Assert.Equal ("Locked", Find<ChapterSelectButton> ("02").GetStatus ());
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));
		PlayerPrefs.SetInt ("UmbraCoin", 2000);
		Find<ChapterSelectButton> ("02").OnClick ();
		GameValue.chapterUnlockCoinPrice = price;
		Assert.Equal ("0/9", Find<ChapterSelectButton> ("02").GetStatus ());
		Assert.True (PlayerPrefs.HasKey ("Chapter02"));
		Assert.Equal (500, PlayerPrefs.GetInt ("UmbraCoin"));

		Engine.Frame ();
		TouchEffect[] effects = Find<Transform> ("02").GetComponentsInChildren<TouchEffect> ();
		Assert.Equal (2, effects.Length);
		Array.ForEach (effects, e => e.End ());
		Engine.Frame ();
		Assert.Empty (Find<Transform> ("02").GetComponentsInChildren<TouchEffect> ());

		Find<PagedScroll> ("Chapters").SetIdle ();
		Assert.Equal ("Base Layer.Idle", State ("02", "Base Layer"));
		Find<ChapterSelectButton> ("01").OnClick ();
		Assert.Equal ("Base Layer.ChapterSelectToLevelSelect", State ("MainMenuController", "Base Layer"));
		// Loading level 2 queues nothing (sceneCount stays 1), while level 1 changes the scene
		// only after ScreenFader.ExecuteLoadLevel and one more frame.
		_menu.GUI_LoadLevel (2);
		Assert.Equal (1, SceneManager.sceneCount);
		_menu.GUI_LoadLevel (1);
		Engine.Frame ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		Find<ScreenFader> ("ScreenFader").ExecuteLoadLevel ();
		Engine.Frame ();
		Assert.Equal ("Level0101", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void ShopPagesItsPacksAndBillingAnswersUnpaid ()
	{
		Assert.Equal ("Crystal Pack 1", Text ("ItemDesc"));
		Find<ShopPanel> ("ShopPanel").StartDrag ();
		Find<RectTransform> ("ShopPanel").anchoredPosition = new Vector2 (-1150f, 0f);
		Engine.Frame ();
		Assert.Equal ("Crystal Pack 3", Text ("ItemDesc"));
		Assert.Equal ("Buy Crystal Pack 3 for  0", Text ("PopupText"));

		// The button purchase does not complete, so only the fail message shows and no coins are
		// added; a purchase handed straight to ProcessPurchase adds 4500, 1000 + 4500 = 5500.
		Find<IAPButton> ("3").OnClick ();
		Assert.Equal (GameValue.buyFailMessage, Text ("PopupText"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));

		StoreManager.Instance.ProcessPurchase (new PurchaseEventArgs (StoreManager.Instance.GetProduct ("UmbraCoin.4500")));
		Assert.Equal (5500, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.Equal ("Thank you\nPlease take your 4500 crystal", Text ("PopupText"));
	}

	[Fact]
	public void SettingsTogglesFlipTheirKeySpriteAndEffect ()
	{
		SoundToggle sound = Find<SoundToggle> ("SoundToggle");
		// Each Toggle flips the saved key between 1 and 0 and swaps the On/Off sprite; sound also
		// sets AudioListener.volume, and notifications clear or schedule the single reminder.
		sound.Toggle ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal ("Off", Find<Image> ("SoundToggle").sprite.name);
		Assert.Equal (0f, AudioListener.volume);
		sound.Toggle ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		Assert.Equal ("On", Find<Image> ("SoundToggle").sprite.name);
		Assert.Equal (1f, AudioListener.volume);

		NotificationToggle notification = Find<NotificationToggle> ("NotificationToggle");
		notification.Toggle ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Notification"));
		Assert.Equal ("Off", Find<Image> ("NotificationToggle").sprite.name);
		Assert.Empty (NotificationServices.scheduledLocalNotifications);
		notification.Toggle ();
		Assert.Equal ("On", Find<Image> ("NotificationToggle").sprite.name);
		Assert.Equal (GameValue.notificationMessage, Assert.Single (NotificationServices.scheduledLocalNotifications).alertBody);

		// The _OffSprite given is the sound toggle's sprite, named On at this point, so the On
		// name afterwards shows the off sprite was applied; the default 1 in GetInt makes the 0
		// check need a stored value.
		GameObject toggler = new GameObject ("Toggler", typeof(Image), typeof(TogglerBehaviour));
		toggler.GetComponent<TogglerBehaviour> ()._KeyName = "Music";
		toggler.GetComponent<TogglerBehaviour> ()._OffSprite = Find<Image> ("SoundToggle").sprite;
		toggler.GetComponent<TogglerBehaviour> ().Toggle ();
		Assert.Equal (0, PlayerPrefs.GetInt ("Music", 1));
		Assert.Equal ("On", toggler.GetComponent<Image> ().sprite.name);
	}

	[Fact]
	public void SaveDeletePanelWipesTheSaveAndSetsUpAFreshOne ()
	{
		PlayerPrefs.SetInt ("UmbraCoin", 5);
		PlayerPrefs.SetInt ("Level0105", 1);
		// Activating the panel does its work by the next frame: the save is wiped and set up
		// again, so 5 coins become 1000 and the Level0105 key is gone.
		Find<Transform> ("SaveDataDeletePanel").gameObject.SetActive (true);
		Engine.Frame ();
		Assert.Equal ("all save data has been deleted", Text ("SaveDataDeletePanel"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.False (PlayerPrefs.HasKey ("Level0105"));
	}

	[Fact]
	public void CinematicLoadsTheFirstLevelBehindItAndPlaysTheBackKeyActionOnce ()
	{
		// Opening the cinematic queues Level0101 behind it, held until the fade ends, which gives
		// a sceneCount of 2.
		Scenes.Open ("Cinematic");
		Assert.False (PlayerPrefs.HasKey ("CinematicPlay"));
		Assert.Equal (2, SceneManager.sceneCount);
		Find<CinematicController> ("CinematicController").SetBackKeyAction ("Base Layer.Skip");
		Escape ();
		Assert.Equal ("Base Layer.Skip", State ("CinematicController", "Base Layer"));
		Find<Animator> ("CinematicController")._states.Clear ();
		Escape ();
		Assert.Null (State ("CinematicController", "Base Layer"));

		Find<ScreenFader> ("ScreenFader").ExecuteLoadLevel ();
		Engine.Frame ();
		Assert.Equal ("Level0101", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void PlayButtonEnablesItsCanvasAndResetsTheState ()
	{
		Find<Animator> ("LevelSelect").SetInteger ("state", 2);
		Find<PlayButtonBehaviour> ("PlayButton").OnPlayButton ();
		Assert.True (Find<Canvas> ("LevelSelectCanvas").enabled);
		Assert.Equal (0, Find<Animator> ("LevelSelect")._integers ["state"]);
	}

	[Fact]
	public void TrackerLogsTheSceneThroughAnalytics ()
	{
		string output = Output (() => Scenes.Open ("MainMenu"));
		Assert.Contains ("Analytics: start session", output);
		Assert.Contains ("Analytics: screen MainMenu", output);
	}

	[Fact]
	public void SceneLoaderLoadsTheMainMenuAsynchronously ()
	{
		SceneLoader loader = Find<SceneLoader> ("SceneLoader");
		// The load is queued at once (sceneCount 2); two frames later it is active and the loader
		// has been destroyed, which a Unity object reports by converting to false.
		loader.LoadSceneAsync ();
		Assert.Equal (2, SceneManager.sceneCount);
		Engine.Frames (2);
		Assert.False (loader);
		Assert.Equal (1, SceneManager.sceneCount);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void SmallBehavioursDoWhatTheirCodeSays ()
	{
		Transform rotate = Find<Transform> ("Rotate");
		Transform shadow = Find<Transform> ("ShadowTestBlock");
		Vector3 start = rotate.position;
		float turn = shadow.eulerAngles.y;
		Find<Light> ("LightColors").color = Color.cyan;
		// Over 50 frames the Rotate object turns a quarter turn about the world y axis, the shadow
		// block turns 100 degrees (2 a frame), and the light's colour reaches the material.
		Engine.Frames (50);
		Assert.Equal (Quaternion.Euler (0f, 90f, 0f) * start, rotate.position, new VectorComparer ());
		Assert.Equal (turn + 100f, shadow.eulerAngles.y, 2);
		Assert.Equal (Color.cyan, Find<Renderer> ("LightColors").sharedMaterial.color);
		Assert.Equal (26.565f, Find<Transform> ("CameraController").eulerAngles.x, 2);

		Joystick joystick = new Joystick ();
		joystick.Setup ();
		joystick._joystickCurrent = new Vector3 (15f, 5f) * 7.2f;
		Assert.Equal (new Vector3 (15f, 0f, 0f), joystick.GetAxis (), new VectorComparer ());
		// previousScene takes the current scene before it is replaced: 3 then 5 leaves previous 3
		// and current 5.
		GameManager.SetNextScene (3);
		GameManager.SetNextScene (5);
		Assert.Equal (3, GameManager.previousScene);
		Assert.Equal (5, GameManager.currentScene);
	}

	/// <summary>
	/// Treats vectors within 0.001 of each other as equal; the hash is the same for all, so only
	/// Equals decides.
	/// </summary>
	class VectorComparer : System.Collections.Generic.IEqualityComparer<Vector3>
	{
		public bool Equals (Vector3 a, Vector3 b)
		{
			return Vector3.Distance (a, b) < 1e-3f;
		}

		public int GetHashCode (Vector3 v)
		{
			return 0;
		}
	}
}
