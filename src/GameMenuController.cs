/*
 * Drives the level's UI: level title, coin counters, tutorial pages, bought hints, the
 * end-of-level reward, rewarded video ads and the Escape key. Coins live in the "UmbraCoin"
 * PlayerPrefs key; each spend or reward reads it, changes it, saves it and copies it into both
 * coin texts. Pause, resume and end go through GameController.SetState, and hint display goes
 * through its HintsContainer. The Animator plays the panels and stores the tutorial page and UI
 * state as integer parameters. At most one Escape action is pending at a time; the Set methods arm
 * it and Update consumes it.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GameMenuController : MenuController
{

    /// <summary>
    /// Static, so it counts level scene starts across scene loads for the whole session.
    /// </summary>
    public static int __sceneCount = 0;

	GameController _gameController;
	Animator _animator;
	public TextAsset _tutorialFile;
	TutorialAsset _tutorial;
	Text _tutorialText;

	public Text _hintsText;
	public Text _coinsText;
	public Text _coinsResizerText;
	public Text _levelText;
	public Text _endLevelCoinText;
	public Text _videoPopupText;
	public GameObject _videoAdsButton;
	/// <summary>
	/// Hints bought in this scene; _hintsShown is the hint on display, kept between 1 and
	/// _hintsUsed once any is bought.
	/// </summary>
	int _hintsUsed;
	int _hintsShown;

	/// <summary>
	/// Used for logging and as the animation BackKeyAnimationPlay plays; paired with
	/// _backKeyCallback.
	/// </summary>
	string _backKeyAction = string.Empty;
	Action _backKeyCallback;

	int _curentChapter;
	int _curentLevel;

	public bool _tutorialAlwaysOn;

	// Use this for initialization
	void Start ()
	{

		Init();

		GetCurrentLevelValue();
		_levelText.text = _curentChapter + " Level " + _curentLevel;

		int coin = PlayerPrefs.GetInt("UmbraCoin");
		_coinsResizerText.text = string.Empty + coin;
		_coinsText.text = string.Empty + coin;

		_gameController = GameObject.Find(GameValue.gameController).GetComponent<GameController>();
		_animator = GetComponent<Animator>();

		_hintsUsed = 0;
		_hintsShown = 0;

		//check if tutorial need to be shown this scene
		string stringTutorial = "Tutorial" + gameObject.scene.name;
		// A missing key defaults to 1, so a level shows its tutorial until GUI_TutorialNext stores
		// 0.
		int showTutorial = PlayerPrefs.GetInt(stringTutorial, 1);
		Debug.Log( stringTutorial+":"+showTutorial);
		if (_tutorialFile) {
			if (_tutorialAlwaysOn || showTutorial > 0) {
				_tutorial = JsonUtility.FromJson<TutorialAsset> (_tutorialFile.text);
				_tutorialText = GameObject.Find ("TutorialText").GetComponent<Text> ();
				_tutorialText.text = _tutorial.lines [0].text;
				_animator.Play ("Tutorial.Show");
			}
		}

        //increment for rating popuo check
        __sceneCount++;
    }

    void Update()
    {
        UpdateBackKeyAction();

		// Plays the inherited tap sound on any press, when one is set.
		if(Input.GetButtonDown("Fire1") && _tapAudioSource!=null)
		{
			_tapAudioSource.Play();
		}
    }


    public void GUI_BackToMainMenu ()
    {
        MainMenuController.SetLastState(gameObject.scene.name);
		LoadScene("MainMenu");
	}

    public void GUI_Retry ()
	{
		LoadScene(gameObject.scene.name);
	}

	public void GUI_SwitchCamera()
	{

	}

	public void GUI_LoadNextLevel()
	{
		// Loads the next scene by build order, while the tutorial key comes from the scene name,
		// e.g. "Level0109" clears "TutorialLevel0201" so that tutorial shows again. After the last
		// built scene it returns to the main menu.
		int nextBuildIndex = gameObject.scene.buildIndex;
		nextBuildIndex = nextBuildIndex + 1;
		if (nextBuildIndex < SceneManager.sceneCountInBuildSettings)
		{
			string currentSceneName = gameObject.scene.name;
			int sceneNumber = int.Parse(currentSceneName.Replace("Level", string.Empty));
			
			int level = sceneNumber % 100;
			int chapter = (sceneNumber - level) / 100;

			int nextLevel = level + 1;

			int nextChapter = chapter;
			if (nextLevel > GameValue.levelNumberInChapter)
			{
				nextLevel = 1;
				nextChapter = chapter + 1;
			}
			
			string nextLevelSceneName = "Level" + nextChapter.ToString("D2") + nextLevel.ToString("D2");

			//clear next level tutorial unlock
			string tutorialLevelName = "Tutorial" + nextLevelSceneName;
			PlayerPrefs.DeleteKey(tutorialLevelName);

			//load next scene
			LoadScene( nextBuildIndex);
		}
		else
		{
			GUI_BackToMainMenu();
		}
	}

	public void LoadLevel()
	{

	}

	public void GUI_GamePause()
	{
		_gameController.SetState((int)GameValue.GAME_STATE.GAME_STATE_PAUSE);
	}

	public void GUI_GameResume()
	{
		_gameController.SetState((int)GameValue.GAME_STATE.GAME_STATE_PLAY);
	}

	public void GUI_TutorialNext()
	{
		// The Animator's "tutorial" integer is the current page; it is written even past the last
		// page, and Escape is re-armed for each page still shown.
		int nextTutorial = _animator.GetInteger("tutorial") + 1;
		if (nextTutorial < _tutorial.lines.Count)
		{
			_tutorialText.text = _tutorial.lines[nextTutorial].text;
			SetBackKeyTutorialInternal();
		}
		else
		{
			_animator.Play("Tutorial.Hide");
			string tutorialKey = "Tutorial" + gameObject.scene.name;
			// Storing 0 skips this level's tutorial next time, unless _tutorialAlwaysOn is set.
			PlayerPrefs.SetInt(tutorialKey, 0);
			PlayerPrefs.Save();
		}
		_animator.SetInteger("tutorial", nextTutorial);
	}

	public void GUI_HideAllHints()
	{
		_gameController.GetHintsContainer().ShowHintsBlock(0);
	}

	public void GUI_CheatLevel()
	{
		GameEnd();
	}

	public void GUI_ShowHints()
	{
		// With no hint bought this opens the purchase popup; otherwise it reshows the current hint
		// and its "n/total" counter.
		if (_hintsUsed > 0)
		{
			_animator.Play("Base Layer.HintsShow");
			_hintsText.text = string.Empty+_hintsShown+"/"+_gameController.GetHintsContainer().transform.childCount;
			_gameController.GetHintsContainer().ShowHintsBlock(_hintsShown);
		}
		else
		{
			_animator.Play("HintsPopup.PopupShow");
		}
	}

	public void GUI_ConfirmBuyHints()
	{
		int coin = PlayerPrefs.GetInt("UmbraCoin");
		// With too few coins it shows the no-coin panel and spends nothing.
		if (coin < GameValue.hintsCoinPrice)
		{
			_animator.Play("HintsPopup.NoCoinShow");
			return;
		}
		coin -= GameValue.hintsCoinPrice;
		PlayerPrefs.SetInt("UmbraCoin", coin);
		PlayerPrefs.Save();
		_coinsResizerText.text = string.Empty+coin;
		_coinsText.text = string.Empty + coin;

		// The hints panel opens only on the first purchase; later hints are bought from it through
		// GUI_NextHints.
		if (_hintsUsed == 0)
		{
			_animator.Play("Base Layer.HintsShow");
		}
		_hintsUsed++;
		_hintsShown++;
		_hintsText.text = string.Empty+_hintsShown+"/"+_gameController.GetHintsContainer().transform.childCount;
		_animator.Play("HintsPopup.PopupHide");
		_gameController.GetHintsContainer().ShowHintsBlock(_hintsShown);

		//achievement check
		PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_HINTS_20", 1);
		PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_HINTS_50", 1);
		PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_HINTS_200", 1);
	}

	public void GUI_CancelBuyHints()
	{
		_animator.Play("HintsPopup.PopupHide");
	}
	public void GUI_NextHints()
	{
		// Stepping past the bought hints opens the purchase popup and steps back: with 2 bought,
		// on hint 2 of 5, Next tries 3, opens the popup and stays on 2.
		if (_hintsShown < _gameController.GetHintsContainer().transform.childCount)
		{
			_hintsShown++;
			if (_hintsShown > _hintsUsed)
			{
				_animator.Play("HintsPopup.PopupShow");
				_hintsShown--;
			}
		}
		_hintsText.text = string.Empty+_hintsShown+"/"+_gameController.GetHintsContainer().transform.childCount;
		_gameController.GetHintsContainer().ShowHintsBlock(_hintsShown);
	}

	public void GUI_PrevHints()
	{
		if (_hintsShown > 1)
		{
			_hintsShown--;
		}
		_hintsText.text = string.Empty+_hintsShown+"/"+_gameController.GetHintsContainer().transform.childCount;
		_gameController.GetHintsContainer().ShowHintsBlock(_hintsShown);
	}

	public void GameEnd()
	{
		_animator.SetInteger("star", 3);
		_animator.Play("Base Layer.EndLevel");

		// StateGameEnd sets this key to 1 only after the SetState below, so the key still shows
		// whether the level was won before: 50 coins for a replay, 100 for a first clear.
		int won = PlayerPrefs.GetInt(gameObject.scene.name);
		int coinEarned = 0;
		int coin = PlayerPrefs.GetInt("UmbraCoin");
		if (won > 0)
		{
			coinEarned = 50;
		}
		else
		{
			coinEarned = 100;
		}

		//achievement check
		PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_CRYSTAL_1000", coinEarned);
		PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_CRYSTAL_3000", coinEarned);
		// Clear achievements count only levels won without buying a hint.
		if (_hintsUsed == 0)
		{
			PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_CLEAR_20", 1);
			PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_CLEAR_50", 1);
			PlayGamesManager.Instance.IncreaseAchievement("YOUR_ACHIEVEMENT_ID_CLEAR_100", 1);
		}

		coin = coin + coinEarned;
		PlayerPrefs.SetInt("UmbraCoin", coin);
		PlayerPrefs.Save();

		_coinsResizerText.text = string.Empty + coin;
		_coinsText.text = string.Empty + coin;

		// The end-level text shows the coins earned in place of XX.
		_endLevelCoinText.text = _endLevelCoinText.text.Replace("XX", coinEarned.ToString());

		_gameController.SetState((int)GameValue.GAME_STATE.GAME_STATE_END);
	}

	public void CheckAds()
	{
		if (!Advertisement.IsReady("rewardedVideo"))
		{
			// Only hides the button; nothing here shows it again.
			_videoAdsButton.SetActive(false);
		}
	}

	public void ShowRewardedAd()
	{
		// Nothing happens if no ad is ready; the outcome arrives in HandleAdsResult.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleAdsResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}
	
	public void ClearBackKeyAction()
	{
		_backKeyAction = string.Empty;
		_backKeyCallback = null;
	}

	public void SetBackKeyAction(string animationName)
	{
		_backKeyAction = animationName;
		_backKeyCallback = BackKeyAnimationPlay;
	}

	public void SetBackKeyActionOnHintsPopupHide()
	{
		int state = _animator.GetInteger("state");
		if (state > 0)
		{
			SetBackKeyAction("Pause.Pause");
		}
		else
		{
			SetBackKeyAction("Pause.Pause");
		}
	}

	public void SetBackKeyActionTutorial()
	{
		// An Animator "state" above 0 makes Escape advance the tutorial; otherwise Escape plays
		// the pause animation.
		int state = _animator.GetInteger("state");
		if (state > 0)
		{
			SetBackKeyTutorialInternal();
		}
		else
		{
			SetBackKeyAction("Pause.Pause");
		}
	}

	void SetBackKeyTutorialInternal()
	{
		_backKeyAction = "tutorial";
		_backKeyCallback = GUI_TutorialNext;
	}

	void SetBackKeyLevelSelect()
	{
		_backKeyAction = "level_select";
		_backKeyCallback = BackToLevlSelect;
	}

	public void BackToLevlSelect()
	{
        MainMenuController.SetLastState(gameObject.scene.name);
        LoadScene("MainMenu");
        _animator.Play("Fader.ScreenBlackFadeIn");
	}

	void UpdateBackKeyAction()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if(_backKeyCallback != null)
			{
				Debug.Log(_backKeyAction);
				// The callback is cleared before it runs so it can arm a new one, as
				// GUI_TutorialNext does; the name is cleared after, so BackKeyAnimationPlay can
				// still read it.
				Action temp = _backKeyCallback;
				_backKeyCallback = null;
				temp();
				_backKeyAction = string.Empty;
			}
		}
	}

	void BackKeyAnimationPlay()
	{
		_animator.Play(_backKeyAction);
	}

	void HandleAdsResult(ShowResult result)
	{
		switch (result)
		{
			// A finished ad adds GameValue.adsCoinPrize and hides the button; failed and skipped
			// ads pay nothing and show the same message.
			case ShowResult.Finished:
				//give prize
				int coin = PlayerPrefs.GetInt("UmbraCoin");
				coin = coin + GameValue.adsCoinPrize;
				PlayerPrefs.SetInt("UmbraCoin", coin);
				PlayerPrefs.Save();
				_coinsResizerText.text = string.Empty + coin;
				_coinsText.text = string.Empty + coin;

				_videoAdsButton.SetActive(false);

				_videoPopupText.text = GameValue.videoAdsFinishMessage;
				_animator.Play("VideoPopup.Show");
				break;
			case ShowResult.Failed:

				_videoPopupText.text = GameValue.videoAdsFailMessage;
				_animator.Play("VideoPopup.Show");
				break;
			case ShowResult.Skipped:

				_videoPopupText.text = GameValue.videoAdsFailMessage;
				_animator.Play("VideoPopup.Show");
				break;
		}
	}


	void GetCurrentLevelValue()
	{
		string currentSceneName = gameObject.scene.name;
		// e.g. "Level0203" gives 203, so level 3 and chapter 2, and the title reads "2 Level 3".
		int sceneNumber = int.Parse(currentSceneName.Replace("Level", string.Empty));

		_curentLevel = sceneNumber % 100;
		_curentChapter = (sceneNumber - _curentLevel) / 100;
	}

    public void ShowRatePopup()
    {
        //if we have finished 5 level since the game start, show the rating popup
        if (__sceneCount == 5 ||  ( _curentLevel == GameValue.levelNumberInChapter && __sceneCount <= 5))
        {
            PopupView view = GetComponent<PopupView>();
            view.OnRatePopUp();
            __sceneCount = 10;
        }
    }

	public void CheatGameEnd()
	{
		// Ends the level only in the editor or a development build.
		if (Application.isEditor || Application.installMode == ApplicationInstallMode.DeveloperBuild)
		{
			GameEnd();
		}
	}
}
