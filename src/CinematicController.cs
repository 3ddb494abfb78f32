/*
 * On entry, starts the first level scene, deletes the CinematicPlay preference and saves the
 * change, then lets Escape play one stored animation state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class CinematicController : MenuController {
	private string _backKeyAction = string.Empty;
	private Animator _animator;

	// Use this for initialization
	void Start () 
	{
		Init ();
		LoadScene ("Level0101");

		PlayerPrefs.DeleteKey ("CinematicPlay");
		PlayerPrefs.Save ();
		_animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateBackKeyAction ();
	}

	public void UpdateBackKeyAction()
	{		
		// The stored action runs once and is then cleared; with nothing stored, Escape does
		// nothing.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (_backKeyAction.Length > 0) 
			{
				_animator.Play (_backKeyAction);
				_backKeyAction = string.Empty;
			}
		}
	}

	public void SetBackKeyAction(string animationName)
	{
		Debug.Log (animationName);
		_backKeyAction = animationName;
	}

	public void ClearBackKeyAction()
	{
		_backKeyAction = string.Empty;
	}
}
