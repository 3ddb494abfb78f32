/*
 * Sound on/off button that keeps the same PlayerPrefs-backed state as TogglerBehaviour and also
 * sets AudioListener.volume to 1 or 0, which mutes all audio globally when off.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : TogglerBehaviour
{
	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image i = GetComponent<Image> ();
			i.sprite = _OnSprite;
			AudioListener.volume = 1f;
		} else {
			Image i = GetComponent<Image> ();
			i.sprite = _OffSprite;
			AudioListener.volume = 0f;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// This hides the base Toggle instead of overriding it, so only calls made through a
	/// SoundToggle reference change the volume.
	/// </summary>
	public void Toggle ()
	{
		if (PlayerPrefs.GetInt (_KeyName, 1) > 0) {
			Image i = GetComponent<Image> ();
			i.sprite = _OffSprite;	
			PlayerPrefs.SetInt (_KeyName, 0);
			AudioListener.volume = 0f;
		} else {
			Image i = GetComponent<Image> ();
			i.sprite = _OnSprite;	
			PlayerPrefs.SetInt (_KeyName, 1);
			AudioListener.volume = 1f;
		}

		PlayerPrefs.Save ();
	}
}
