using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and a temporary PlayerPrefs file, and opens its scene
/// through the example's scene code.
/// </summary>
public abstract class SceneTest : IDisposable
{
	readonly string _prefsFile = Path.GetTempFileName ();

	protected SceneTest ()
	{
		Engine.Clear ();
		SceneManager.CancelLoads ();
		PlayerPrefs.Load (_prefsFile);
		Input.SetTouches ();
		Input.SetMouse (Vector3.zero, false);
		Input.SetMouse (Vector3.zero, false);
		GameMenuController.__sceneCount = 0;
		PagedScroll.__lastStage = 0;
		MainMenuController.SetLastState (null);
		Advertisement.__ready = true;
		Advertisement.__result = ShowResult.Finished;
		Application.isEditor = false;
		PlayGamesPlatform.__refuseSignIn = false;
		PlayGamesPlatform.Instance.SignOut ();
		PlayGamesPlatform.Instance._reports.Clear ();
	}

	public void Dispose ()
	{
		File.Delete (_prefsFile);
	}

	protected static T Find<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}
}
