/*
 * Builds each scene in code. The first time Open is called, it registers one builder method for
 * each scene name with SceneManager; it then loads the named scene and runs a frame. Every object
 * is made through Make, which adds the components, sets the parent and places the object. The
 * builders then wire fields between the new objects, such as blocks into the switch and the pair
 * link, and texts into the menus. Levels share one grid of one-unit cells, with the ground plane
 * spanning 0 to 5 on x and z.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from plain boxes with no art, their fields set as the
/// Inspector would set them. Registered in build order: MainMenu, Cinematic, Level0101 to
/// Level0109 and Level0201 to Level0209, every level with the same layout; in chapter 2 BlockA
/// casts a shadow.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Shared sprites, told apart only by name; the same instances go to every chapter button and
	/// toggle.
	/// </summary>
	static Sprite __open = new Sprite { name = "Open" };
	static Sprite __closed = new Sprite { name = "Closed" };
	static Sprite __on = new Sprite { name = "On" };
	static Sprite __off = new Sprite { name = "Off" };

	/// <summary>
	/// Loads the scene and runs its first frame.
	/// </summary>
	public static void Open (string sceneName)
	{
		// Registration runs only while the build list is empty, so a second Open does not register
		// the scenes twice; the build index follows this order.
		if (SceneManager.sceneCountInBuildSettings == 0)
		{
			SceneManager.AddToBuildSettings ("MainMenu", BuildMainMenu);
			SceneManager.AddToBuildSettings ("Cinematic", BuildCinematic);
			// Names are zero-padded to two digits, so chapter 2 level 3 gives Level0203. Chapter 1
			// uses BuildLevel, chapter 2 BuildShadowLevel.
			for (int chapter = 1; chapter <= 2; chapter++)
				for (int level = 1; level <= GameValue.levelNumberInChapter; level++)
					SceneManager.AddToBuildSettings ("Level" + chapter.ToString ("D2") + level.ToString ("D2"), chapter == 1 ? BuildLevel : BuildShadowLevel);
		}
		SceneManager.LoadScene (sceneName);
		Engine.Frame ();
	}

	static GameObject Make (string name, Transform parent, Vector3 localPosition, params Type[] components)
	{
		GameObject obj = new GameObject (name, components);
		// With false, SetParent keeps local values, so localPosition is relative to the parent, or
		// is the world position when the parent is null.
		obj.transform.SetParent (parent, false);
		obj.transform.localPosition = localPosition;
		return obj;
	}

	static Text MakeText (string name, Transform parent, string text = "")
	{
		Text label = Make (name, parent, Vector3.zero, typeof(Text)).GetComponent<Text> ();
		label.text = text;
		return label;
	}

	static void MakeFader (Transform parent)
	{
		// The fader's Image is disabled, so it covers nothing until something enables it.
		Make ("ScreenFader", parent, Vector3.zero, typeof(Image), typeof(Animator), typeof(ScreenFader)).GetComponent<Image> ().enabled = false;
	}

	static void MakeTracker ()
	{
		GameObject tracker = Make ("Tracker", null, Vector3.zero, typeof(GoogleAnalyticsV4), typeof(Tracker));
		// Wired by hand to the GoogleAnalyticsV4 on the same object.
		tracker.GetComponent<Tracker> ().googleAnalytics = tracker.GetComponent<GoogleAnalyticsV4> ();
	}

	/// <summary>
	/// A grid cell's centre on the ground; cells are centred on half units.
	/// </summary>
	public static Vector3 Cell (int column, int row)
	{
		// For example Cell(1, 2) is (1.5, 0, 2.5); the row maps to z.
		return new Vector3 (column + 0.5f, 0f, row + 0.5f);
	}

	public static Block MakeBlock (string name, int column, int row)
	{
		// The root sits on the ground at the cell centre; the Cube child below is raised 0.5 so a
		// unit box rests on the ground.
		GameObject root = Make (name, null, Cell (column, row), typeof(Rigidbody), typeof(Block));
		Block block = root.GetComponent<Block> ();
		block._moveSpeed = 5f;
		block._rotateSpeed = 450f;
		// Six separate AudioSources on the root, one for each sound field, assigned in index
		// order.
		AudioSource[] sources = Enumerable.Range (0, 6).Select (i => root.AddComponent<AudioSource> ()).ToArray ();
		block._blockMove = sources [0];
		block._blockRotate = sources [1];
		block._blockPushed = sources [2];
		block._blockSelect = sources [3];
		block._blockInvalidMove = sources [4];
		block._blockPairMove = sources [5];
		// The Outline is on the cube, the object on layer 8.
		GameObject cube = Make ("Cube", root.transform, new Vector3 (0f, 0.5f, 0f), typeof(BoxCollider), typeof(Renderer), typeof(cakeslice.Outline));
		cube.layer = 8;
		// The inner collider is scaled to 0.9, so it sits inside the cube's box, and it shares
		// layer 11 with the Wall.
		GameObject collider = Make ("Collider", cube.transform, Vector3.zero, typeof(BoxCollider));
		collider.layer = 11;
		collider.transform.localScale = Vector3.one * 0.9f;
		return block;
	}

	static void BuildLevel ()
	{
		GameObject gridPlane = Make (GameValue.gridPlane, null, Vector3.zero, typeof(BoxCollider));
		gridPlane.layer = 9;
		// Turning 90 about x lays the plane flat, mapping local y to world z. Scale 5 with the
		// collider centre at (0.5, 0.5) makes the box span 0 to 5 on x and z: a five by five grid
		// of cells 0 to 4.
		gridPlane.transform.localRotation = Quaternion.Euler (90f, 0f, 0f);
		gridPlane.transform.localScale = new Vector3 (5f, 5f, 0.01f);
		gridPlane.GetComponent<BoxCollider> ().center = new Vector3 (0.5f, 0.5f, 0f);
		// A thin 100 by 100 slab centred on the grid middle at (2.5, 2.5).
		GameObject gridTouch = Make (GameValue.gridTouch, null, new Vector3 (2.5f, 0f, 2.5f), typeof(BoxCollider));
		gridTouch.layer = 10;
		gridTouch.transform.localScale = new Vector3 (100f, 0.01f, 100f);

		// BlockA is at cell (1,1) and pushable BlockB at (2,1). The paired BlockC and BlockD sit
		// at the two ends of row 3, and the Wall is at cell (1,2), next to BlockA on z.
		Block blockA = MakeBlock ("BlockA", 1, 1);
		MakeBlock ("BlockB", 2, 1)._canPushed = true;
		PairLink pairLink = Make ("PairLink", null, Vector3.zero, typeof(PairLink)).GetComponent<PairLink> ();
		pairLink._blockA = MakeBlock ("BlockC", 0, 3);
		pairLink._blockB = MakeBlock ("BlockD", 3, 3);
		Make ("Wall", null, Cell (1, 2) + new Vector3 (0f, 0.5f, 0f), typeof(BoxCollider)).layer = 11;

		GameObject endTrigger = Make ("EndTrigger", null, Vector3.zero, typeof(EndTrigger));
		// The switch is at cell (1,0), next to BlockA on the side away from the wall. It is a
		// half-size trigger raised 0.5 and is a child of EndTrigger.
		GameObject blockSwitch = Make ("Switch", endTrigger.transform, Cell (1, 0) + new Vector3 (0f, 0.5f, 0f), typeof(BoxCollider), typeof(BlockTrigger));
		blockSwitch.transform.localScale = Vector3.one * 0.5f;
		blockSwitch.GetComponent<BoxCollider> ().isTrigger = true;
		blockSwitch.GetComponent<BlockTrigger> ()._linkedBlock = blockA;
		blockSwitch.GetComponent<BlockTrigger> ()._triggerOn180 = true;

		// The yaw pivot is at the grid middle and turned 180, with the pitch at 60. The camera
		// sits 10 back along the pitch's local -z, which puts it near (2.5, 8.66, 7.5), looking
		// down at 60 degrees onto the grid centre.
		GameObject yaw = Make (GameValue.cameraYaw, null, new Vector3 (2.5f, 0f, 2.5f));
		yaw.transform.localRotation = Quaternion.Euler (0f, 180f, 0f);
		GameObject pitch = Make (GameValue.cameraPitch, yaw.transform, Vector3.zero);
		pitch.transform.localRotation = Quaternion.Euler (60f, 0f, 0f);
		Make ("Main Camera", pitch.transform, new Vector3 (0f, 0f, -10f), typeof(Camera), typeof(cakeslice.OutlineEffect));
		Make ("GameValueTuner", null, Vector3.zero, typeof(GameValueTuner));

		GameObject controller = Make (GameValue.gameController, null, Vector3.zero, typeof(GameController));
		GameObject hints = Make ("HintsContainer", controller.transform, Vector3.zero, typeof(HintsContainer));
		// Hint1 and Hint2 are the HintsContainer's first and second children, so ShowHintsBlock(1)
		// shows Hint1; both start hidden.
		Make ("Hint1", hints.transform, Vector3.zero).SetActive (false);
		Make ("Hint2", hints.transform, Vector3.zero).SetActive (false);

		GameObject menu = Make (GameValue.gameMenuController, null, Vector3.zero, typeof(Animator), typeof(PopupView), typeof(GameMenuController));
		GameMenuController gameMenu = menu.GetComponent<GameMenuController> ();
		gameMenu._hintsText = MakeText ("HintsText", menu.transform);
		gameMenu._coinsText = MakeText ("CoinsText", menu.transform);
		gameMenu._coinsResizerText = MakeText ("CoinsResizerText", menu.transform);
		gameMenu._levelText = MakeText ("LevelText", menu.transform);
		gameMenu._endLevelCoinText = MakeText ("EndLevelCoinText", menu.transform, "+XX crystals");
		gameMenu._videoPopupText = MakeText ("VideoPopupText", menu.transform);
		gameMenu._videoAdsButton = Make ("VideoAdsButton", menu.transform, Vector3.zero);
		gameMenu._tutorialFile = new TextAsset ("{\"lines\":[{\"text\":\"Drag the block onto its switch\"},{\"text\":\"Tap a block twice to turn it\"}]}");
		MakeFader (menu.transform);
		MakeText ("TutorialText", null);
		MakeTracker ();
	}

	/// <summary>
	/// The level with a shadow on BlockA: a trigger one cell toward -x, on the default layer so
	/// that it blocks no move and no ray. BlockA's switch counts only while a block is in it.
	/// </summary>
	static void BuildShadowLevel ()
	{
		BuildLevel ();
		// Find must run after BuildLevel has made BlockA. As a child, the shadow moves and turns
		// with the block; unturned, (-1, 0.5, 0) puts it at the centre height of cell (0,1).
		GameObject shadow = Make ("Shadow", GameObject.Find ("BlockA").transform, new Vector3 (-1f, 0.5f, 0f), typeof(BoxCollider), typeof(InvisibleTrigger));
		shadow.GetComponent<BoxCollider> ().isTrigger = true;
	}

	static GameObject MakeScroll (string name, Type scroll)
	{
		// Each scroll's content sits under its own viewport, named after it, e.g.
		// ChaptersViewport.
		GameObject viewport = Make (name + "Viewport", null, Vector3.zero, typeof(RectTransform));
		return Make (name, viewport.transform, Vector3.zero, typeof(RectTransform), scroll);
	}

	static PageIndicator MakeIndicator (string name, int dots)
	{
		GameObject indicator = Make (name, null, Vector3.zero, typeof(PageIndicator));
		// Dots are numbered from 1: Dot1, Dot2, and so on.
		for (int i = 1; i <= dots; i++)
			Make ("Dot" + i, indicator.transform, Vector3.zero, typeof(Image));
		return indicator.GetComponent<PageIndicator> ();
	}

	static void MakeToggle<T> (string name, string key) where T : TogglerBehaviour
	{
		// Each toggle gets an Image beside it and the shared On and Off sprites.
		T toggle = Make (name, null, Vector3.zero, typeof(Image), typeof(T)).GetComponent<T> ();
		toggle._KeyName = key;
		toggle._OnSprite = __on;
		toggle._OffSprite = __off;
	}

	static void BuildMainMenu ()
	{
		GameObject menu = Make ("MainMenuController", null, Vector3.zero, typeof(Animator), typeof(MainMenuController));
		MainMenuController mainMenu = menu.GetComponent<MainMenuController> ();
		MakeFader (menu.transform);
		mainMenu._touchEffect = Make ("TouchEffect", menu.transform, Vector3.zero, typeof(TouchEffect));
		// Kept inactive as a template; MainMenuController.TouchEffect clones it under a target and
		// activates the clone.
		mainMenu._touchEffect.SetActive (false);

		GameObject chapters = MakeScroll ("Chapters", typeof(PagedScroll));
		for (int i = 0; i < 2; i++)
		{
			// Buttons are named "01" and "02" and placed 600 apart on x, one per page.
			GameObject button = Make ((i + 1).ToString ("D2"), chapters.transform, new Vector3 (600f * i, 0f, 0f), typeof(RectTransform), typeof(Image), typeof(Animator), typeof(ChapterSelectButton));
			ChapterSelectButton chapter = button.GetComponent<ChapterSelectButton> ();
			chapter._mainMenuController = mainMenu;
			chapter._openSprite = __open;
			chapter._closedSprite = __closed;
			chapter._buttonImage = button.GetComponent<Image> ();
		}
		// The chained assignment stores the same PagedScroll in the controller and in the local.
		PagedScroll pagedScroll = mainMenu._pagedScroll = chapters.GetComponent<PagedScroll> ();
		pagedScroll._pageIndicator = MakeIndicator ("ChapterIndicator", 2);
		pagedScroll._stageName = MakeText ("StageName", null);
		pagedScroll._stageStatus = MakeText ("StageStatus", null);
		pagedScroll._mainMenuTextFile = new TextAsset ("{\"stages\":[{\"title\":\"Chapters\"},{\"title\":\"The Village\"},{\"title\":\"The Sanctuary\"}]}");

		GameObject shop = MakeScroll ("ShopPanel", typeof(ShopPanel));
		string[] products = { "UmbraCoin.4500", "UmbraCoin.9500", "UmbraCoin.14000", "UmbraCoin.25000" };
		// Each id is a coin key and an amount, which IAPButton splits at the dot, so buying
		// "UmbraCoin.4500" adds 4500 to UmbraCoin.
		for (int i = 0; i < products.Length; i++)
			Make ((i + 1).ToString (), shop.transform, new Vector3 (600f * i, 0f, 0f), typeof(RectTransform), typeof(IAPButton)).GetComponent<IAPButton> ()._iapId = products [i];
		ShopPanel shopPanel = shop.GetComponent<ShopPanel> ();
		shopPanel._mainMenuController = mainMenu;
		shopPanel._itemDesc = MakeText ("ItemDesc", null);
		shopPanel._itemLongDesc = MakeText ("ItemLongDesc", null);
		shopPanel._popupText = MakeText ("PopupText", null);
		// One indicator dot for each product.
		shopPanel._pageIndicator = MakeIndicator ("ShopIndicator", products.Length);

		MakeToggle<SoundToggle> ("SoundToggle", "Sound");
		MakeToggle<NotificationToggle> ("NotificationToggle", "Notification");
		// The delete panel starts hidden.
		Make ("SaveDataDeletePanel", null, Vector3.zero, typeof(Text), typeof(SaveDataDelete)).SetActive (false);
		GameObject levelSelect = Make ("LevelSelect", null, Vector3.zero, typeof(Animator));
		Canvas canvas = Make ("LevelSelectCanvas", levelSelect.transform, Vector3.zero, typeof(Canvas)).GetComponent<Canvas> ();
		// The canvas starts disabled; PlayButton gets it as its target.
		canvas.enabled = false;
		Make ("PlayButton", null, Vector3.zero, typeof(PlayButtonBehaviour)).GetComponent<PlayButtonBehaviour> ()._target = canvas;
		Make ("SceneLoader", null, Vector3.zero, typeof(SceneLoader));
		MakeTracker ();

		Transform target = Make ("CameraTarget", null, Vector3.zero).transform;
		// The camera controller starts at (0, 5, -10) with CameraTarget at the origin as its
		// target.
		Make ("CameraController", null, new Vector3 (0f, 5f, -10f), typeof(CameraController)).GetComponent<CameraController> ().target = target;
		Make ("Rotate", null, new Vector3 (3f, 0f, 0f), typeof(Rotate)).GetComponent<Rotate> ().speed = 90f;
		Make ("ShadowTestBlock", null, Vector3.zero, typeof(ShadowTestBlock));
		Make ("LightColors", null, Vector3.zero, typeof(Light), typeof(Renderer), typeof(LightColors)).GetComponent<Light> ().color = new Color (1f, 0.8f, 0.4f);
	}

	static void BuildCinematic ()
	{
		GameObject cinematic = Make ("CinematicController", null, Vector3.zero, typeof(Animator), typeof(CinematicController));
		MakeFader (cinematic.transform);
	}
}
