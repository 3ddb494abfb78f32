/*
 * Holds shared tuning values as mutable statics: names for GameObject.Find, UI messages, timers,
 * camera limits, level and coin amounts, and Play Games ids. GameValueTuner overwrites the yaw
 * limits at run time.
 */
using UnityEngine;

public class GameValue
{

    /// <summary>
    /// Used as StateManager keys; GameController registers PLAY, PAUSE and END, not IDLE.
    /// </summary>
    public enum GAME_STATE
    {
        GAME_STATE_IDLE = 0,
        GAME_STATE_PLAY,
        GAME_STATE_PAUSE,
        GAME_STATE_END
    }

    public static string menuGameplay = "MenuGameplay";
    public static string menuPause = "MenuPause";
    public static string menuEndLevel = "MenuEndLevel";

    public static string gridTouch = "GridTouch";
    public static string gridPlane = "GridPlane";
    public static string sceneScaler = "Scaler";
    public static string gameController = "GameController";
    public static string gameMenuController = "GameMenuController";
    public static string cameraYaw = "CameraYaw";
    public static string cameraPitch = "CameraPitch";
    public static string cameraRoll = "CameraRoll";

    public static string menuMainMenu = "MainMenu";
    public static string menuLoading = "Loading";

    public static string notificationMessage = "Come back amulet bearer, we need you";
    public static string shareMessage = "This is awesome game !!!";

    public static string videoAdsFinishMessage = "Thanks for watching, you get 250 crystals";
    public static string videoAdsFailMessage = "Please watch till the end to get the cystal";

    public static string buySuccessMessage = "Thank you\nPlease take your $$$ crystal";
    public static string buyFailMessage = "Purchase failed";

    /// <summary>
    /// Seconds; timerDoubleTap is how long a second release can follow the first and still rotate a
    /// block.
    /// </summary>
    public static float timerDoubleTap = 0.4f;
    public static float timerHold = 0.4f;

    /// <summary>
    /// Degrees in the 0..360 range that eulerAngles returns.
    /// </summary>
    public static float cameraYawMin = 105;
    public static float cameraYawMax = 255;
    public static float cameraPitchMin = 15;
    public static float cameraPitchMax = 75;
    /// <summary>
    /// Fraction of the shorter screen side a camera drag must pass before the camera turns.
    /// </summary>
    public static float cameraDeadZone = 0.05f;
    /// <summary>
    /// Levels per chapter; a level number above it rolls over to level 1 of the next chapter.
    /// </summary>
    public static int levelNumberInChapter = 9;

    public static int hintsCoinPrice = 125;
    public static int chapterUnlockCoinPrice = 0;
    /// <summary>
    /// Coins for a finished rewarded video, as videoAdsFinishMessage promises.
    /// </summary>
    public static int adsCoinPrize = 250;

	/// <summary>
	/// Indexed by chapter number, so index 0 is filler and chapters 1 to 10 have entries.
	/// </summary>
	public static string[] achievementChapter = new string[] {
		"zero chapter no achievement",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_01",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_02",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_03",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_04",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_05",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_06",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_07",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_08",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_09",
		"YOUR_ACHIEVEMENT_ID_CHAPTER_10"
	};
}
