using UnityEngine;

public class MainMenuController : MenuController
{
	/// <summary>
	/// Static, so the level that the player left outlives the scene load.
	/// </summary>
	static string __lastScene;

	public Animator _animator;
	public PagedScroll _pagedScroll;
	public GameObject _touchEffect;
	int _chapter;

	public static void SetLastState (string sceneName)
	{
		__lastScene = sceneName;
	}

	// The chapter buttons read the save in their own Awake, so this object is made first.
	void Awake ()
	{
		Init ();
		_animator = GetComponent<Animator> ();
	}

	void Start ()
	{
		// Reopens on the chapter of the level that the player left, e.g. Level0203 gives 2.
		if (__lastScene != null)
		{
			int chapter = int.Parse (__lastScene.Substring (5, 2));
			PagedScroll.__lastStage = chapter - 1;
			LevelSelectEnter (chapter);
		}

		if (PlayerPrefs.GetInt ("autologin", 1) != 0)
		{
			PlayGamesManager.Instance.SignIn ();
		}
	}

	public void UnlockChapter (int chapter)
	{
		int coin = PlayerPrefs.GetInt ("UmbraCoin");
		if (coin < GameValue.chapterUnlockCoinPrice)
		{
			return;
		}
		PlayerPrefs.SetInt ("UmbraCoin", coin - GameValue.chapterUnlockCoinPrice);
		PlayerPrefs.SetInt ("Chapter" + chapter.ToString ("D2"), 0);
		PlayerPrefs.Save ();
		_pagedScroll._buttons [chapter - 1].Unlock ();
		_pagedScroll.UpdateText (chapter - 1);
	}

	public void LevelSelectEnter (int chapter)
	{
		_chapter = chapter;
	}

	/// <summary>
	/// Loads a level of the chosen chapter; a locked level has no key and stays.
	/// </summary>
	public void GUI_LoadLevel (int level)
	{
		string sceneName = "Level" + _chapter.ToString ("D2") + level.ToString ("D2");
		if (PlayerPrefs.HasKey (sceneName))
		{
			LoadScene (sceneName);
		}
	}

	public void TouchEffect (GameObject target)
	{
		GameObject effect = Instantiate (_touchEffect, target.transform);
		effect.SetActive (true);
	}
}
