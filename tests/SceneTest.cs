using System;
using System.IO;
using System.Linq;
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
		Application.installMode = ApplicationInstallMode.Store;
		PlayGamesPlatform.__refuseSignIn = false;
		PlayGamesPlatform.Instance.SignOut ();
		PlayGamesPlatform.Instance._reports.Clear ();
	}

	public void Dispose ()
	{
		File.Delete (_prefsFile);
	}

	/// <summary>
	/// A component of the named object, active or not.
	/// </summary>
	protected static T Find<T> (string name)
	{
		return Engine.objects.First (o => o.name == name).GetComponent<T> ();
	}

	protected static string Text (string name)
	{
		return Find<UnityEngine.UI.Text> (name).text;
	}

	protected static void Escape ()
	{
		Input.PressKey (KeyCode.Escape);
		Engine.Frame ();
	}

	/// <summary>
	/// What the action prints.
	/// </summary>
	protected static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static string State (string animatorObject, string layer)
	{
		string state;
		Find<Animator> (animatorObject)._states.TryGetValue (layer, out state);
		return state;
	}

	/// <summary>
	/// The top of a grid cell, where the pointer grabs a block.
	/// </summary>
	protected static Vector3 Top (int column, int row)
	{
		return Scenes.Cell (column, row) + Vector3.up;
	}

	protected static Vector2 Pixel (Vector3 world)
	{
		return Camera.main.WorldToScreenPoint (world);
	}

	/// <summary>
	/// The mouse button held or released over a world point, for one frame.
	/// </summary>
	protected static void Mouse (Vector3 world, bool held)
	{
		Input.SetMouse (Pixel (world), held);
		Engine.Frame ();
	}

	protected static void Drag (Vector3 from, Vector3 to)
	{
		Mouse (from, true);
		Mouse (to, true);
		Mouse (to, false);
		Engine.Frames (20);
	}

	protected static void DoubleTap (Vector3 world)
	{
		Mouse (world, true);
		Mouse (world, false);
		Mouse (world, true);
		Mouse (world, false);
	}
}
