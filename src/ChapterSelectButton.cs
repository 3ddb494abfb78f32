/*
 * A chapter button whose GameObject name is the chapter number. Awake reads PlayerPrefs: if the
 * key Chapter plus the name exists, the chapter is open, and its status counts levels whose key
 * holds a value above zero. That key is Level plus the name plus a two-digit index, e.g. Level0103
 * for name 01 and level 3; otherwise the chapter stays locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterSelectButton : MonoBehaviour {

	public MainMenuController _mainMenuController;
	public Sprite _openSprite;
	public Sprite _closedSprite;
	public Image _buttonImage;

	private string _status = "Locked";
	private bool _locked;
	private Animator _animator;
	// Use this for initialization
	void Awake () {
		_animator = GetComponent<Animator> ();
		string key = "Chapter" + gameObject.name;
		if (PlayerPrefs.HasKey (key)) 
		{
			_locked = false;		
			_buttonImage.sprite = _openSprite;
			// Check Status
			int stars = 0;
			for (int i = 1; i <= GameValue.levelNumberInChapter; ++i) 
			{
				key = "Level" + gameObject.name + i.ToString("D2");
				if (PlayerPrefs.HasKey (key) && PlayerPrefs.GetInt(key) > 0) 
				{
					stars++;
				}
			}
			_status = "" + stars + "/9";
		} 
		else 
		{
			_locked = true;	
			_buttonImage.sprite = _closedSprite;
			_status = "Locked";
		}
	}

	public void OnClick()
	{				
		if(_locked)
		{
			// int.Parse turns a name such as 01 into 1 and throws on a non-numeric name.
			_mainMenuController.UnlockChapter(int.Parse(gameObject.name));
			_mainMenuController.TouchEffect (this.gameObject);
		}
		else
		{
			int chapter = int.Parse(gameObject.name);
			_mainMenuController.LevelSelectEnter(chapter);
			_animator.Play ("Base Layer.OnClick");
			_mainMenuController._animator.Play ("Base Layer.ChapterSelectToLevelSelect");
			_mainMenuController.TouchEffect (this.gameObject);
		}
	}

	public string GetStatus()
	{
		return _status;
	}

	/// <summary>
	/// Sets the opened look and the 0/9 status directly, without writing PlayerPrefs.
	/// </summary>
	public void Unlock()
	{
		_locked = false;
		_buttonImage.sprite = _openSprite;
		_status = "0/9";
	}

	public void SetIdle()
	{		
		_animator.Play ("Base Layer.Idle");
	}
}
