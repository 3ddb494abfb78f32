/*
 * Two-state image toggle saved in PlayerPrefs under _KeyName. Start shows the sprite for the saved
 * state, and Toggle flips the state, swaps the sprite and saves at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TogglerBehaviour : MonoBehaviour
{
	public Sprite _OnSprite;
	public Sprite _OffSprite;
	public string _KeyName;
	
	// Use this for initialization
	void Start ()
	{
		// A missing key reads as 1, so the toggle starts on, and any positive value counts as on.
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image i = GetComponent<Image> ();
			i.sprite = _OnSprite;
		} else {
			Image i = GetComponent<Image> ();
			i.sprite = _OffSprite;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void Toggle ()
	{
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image i = GetComponent<Image> ();
			i.sprite = _OffSprite;	
			PlayerPrefs.SetInt (_KeyName, 0);
		} else {
			Image i = GetComponent<Image> ();
			i.sprite = _OnSprite;	
			PlayerPrefs.SetInt (_KeyName, 1);
		}

		PlayerPrefs.Save ();
	}
}
