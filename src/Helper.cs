using UnityEngine;

public class Helper {

    public static void InitSaveData()
    {
        // Runs once per install, keyed on the coin entry; a fresh save starts with 1000 coins and
        // Level0101 unlocked.
        if(!PlayerPrefs.HasKey("UmbraCoin"))
        {
			//coin
			PlayerPrefs.SetInt("UmbraCoin", 1000);

			//chapter progress
			PlayerPrefs.SetInt("Chapter01", 0);

			//initialize level chapter 01
			PlayerPrefs.SetInt("Level0101", 0);

			//cutscene played?
			PlayerPrefs.SetInt("CinematicPlay", 0);

			//count levels completed
			PlayerPrefs.SetInt("LevelCompleted", 0);
			PlayerPrefs.Save();
		}
    }
}
