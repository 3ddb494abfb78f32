using UnityEngine;

public class ScreenFaderBlackStart : ScreenFader
{

	// Use this for initialization
	void Start ()
	{
		// Plays the black fade-out (state 3) as soon as the scene starts.
		BlackFadeOut ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
