/*
 * Shows and flips a saved notification on/off setting: Start picks the sprite from the PlayerPrefs
 * value under _KeyName, and Toggle inverts it, swaps the sprite, stores and saves the value and
 * passes it to LocalNotificationManager.
 */
using UnityEngine;
using UnityEngine.UI;


public class NotificationToggle : TogglerBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// A missing key reads as 1, so the setting counts as on until first toggled.
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image sprite = GetComponent<Image> ();
			sprite.sprite = _OnSprite;
		} else {
			Image sprite = GetComponent<Image> ();
			sprite.sprite = _OffSprite;
		}
	}
	
	public void Toggle ()
	{
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image sprite = GetComponent<Image> ();
			sprite.sprite = _OffSprite;
			PlayerPrefs.SetInt (_KeyName, 0);
			LocalNotificationManager.ToggleSetting (false);
		} else {
			Image sprite = GetComponent<Image> ();
			sprite.sprite = _OnSprite;
			PlayerPrefs.SetInt (_KeyName, 1);
			LocalNotificationManager.ToggleSetting (true);
		}
		PlayerPrefs.Save ();
	}
}
