using UnityEngine;
using UnityEngine.UI;

public class PageIndicator : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Dots follow child Image order. The focused dot grows to 1.5x and the rest reset, so an
	/// out-of-range index leaves every dot at normal size.
	/// </summary>
	public void SetFocus (int index)
	{
		Image[] images = GetComponentsInChildren<Image> ();
		for (int i = 0; i < images.Length; i++) {
			if (i == index) {
				images [i].gameObject.transform.localScale = new Vector3 (1.5f, 1.5f);
			} else {
				images [i].gameObject.transform.localScale = Vector3.one;
			}
		}
	}
}
