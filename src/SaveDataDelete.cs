using UnityEngine;
using UnityEngine.UI;


/**
 * Delete all save data
 * only use this script on mark down panel, and the button
 */
public class SaveDataDelete : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// delete and save
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.Save ();

		// update mark down text
		Text text = GetComponent<Text> ();
		text.text = "all save data has been deleted";

		// Runs after the wipe, not before, so what it sets up isn't erased.
		Helper.InitSaveData ();

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
