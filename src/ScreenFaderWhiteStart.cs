using UnityEngine;

public class ScreenFaderWhiteStart : ScreenFader
{
	// Use this for initialization
	void Start ()
	{
		// Plays the white fade-out (state 1) as soon as the scene starts.
		WhiteFadeOut ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
