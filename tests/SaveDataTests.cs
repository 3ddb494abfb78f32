/*
 * Checks that InitSaveData fills an empty save with starting coins, chapter and level keys, and
 * leaves an existing save untouched when called again.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : SceneTest
{
	[Fact]
	public void InitSaveDataSetsUpAFreshSaveOnlyOnce ()
	{
		Helper.InitSaveData ();
		Assert.Equal (1000, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.True (PlayerPrefs.HasKey ("Chapter01"));
		Assert.True (PlayerPrefs.HasKey ("Level0101"));

		// Altering a value and deleting a key shows whether the second call rewrites the save.
		PlayerPrefs.SetInt ("UmbraCoin", 5);
		PlayerPrefs.DeleteKey ("Level0101");
		Helper.InitSaveData ();
		Assert.Equal (5, PlayerPrefs.GetInt ("UmbraCoin"));
		Assert.False (PlayerPrefs.HasKey ("Level0101"));
	}
}
