/*
 * Drives the game without a screen. It loads saved preferences from PlayerPrefs.txt beside the
 * executable, then Play opens the scene and turns each input line into one command. Most commands
 * set simulated input or call a method, advance the engine with Engine.Frame, and print one line
 * describing what happened, so the output keeps pace with the input. __pointer is the only state
 * kept between commands. Call and Show search Engine.objects to find an object by name or to list
 * the active ones.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads a scene (MainMenu unless one is named), then runs the commands
/// typed on standard input, one a line, until the input ends.
/// </summary>
public static class Program
{
	/// <summary>
	/// Last position given by down or move; up reuses it, so an up with no earlier down releases at
	/// the default zero vector.
	/// </summary>
	static Vector3 __pointer;

	public static void Main (string[] args)
	{
		// Loaded before Play, so the scene's first frame can already see the saved values.
		PlayerPrefs.Load (Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt"));
		// With no argument the game starts at MainMenu; any arguments after the first are ignored.
		Play (args.Length > 0 ? args [0] : "MainMenu", Console.In);
	}

	/// <summary>
	/// Opens the scene, then runs each command line of the input.
	/// </summary>
	public static void Play (string sceneName, TextReader input)
	{
		Scenes.Open (sceneName);
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		string line;
		while ((line = input.ReadLine ()) != null)
		{
			// RemoveEmptyEntries drops repeated spaces, so "move  3 4" still gives three words; a
			// blank line gives none and is skipped.
			string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length > 0)
				Run (words);
		}
	}

	static float Number (string word)
	{
		// Invariant culture makes "1.5" parse the same on any machine locale; a word that is not a
		// number throws.
		return float.Parse (word, CultureInfo.InvariantCulture);
	}

	static void Run (string[] words)
	{
		switch (words [0])
		{
		case "frames":
			// The count is parsed as an int but echoed exactly as typed.
			Engine.Frames (int.Parse (words [1]));
			Console.WriteLine ("ran " + words [1] + " frames");
			break;
		case "down":
		case "move":
		case "up":
			// The flag passed to SetMouse is true for down and move and false for up, so a move is
			// made with the button held.
			if (words [0] != "up")
				__pointer = new Vector3 (Number (words [1]), Number (words [2]));
			Input.SetMouse (__pointer, words [0] != "up");
			Engine.Frame ();
			Console.WriteLine ("mouse " + words [0] + " at " + __pointer.x + " " + __pointer.y);
			break;
		case "key":
			// Escape is pressed whatever word follows "key"; that word is never read.
			Input.PressKey (KeyCode.Escape);
			Engine.Frame ();
			Console.WriteLine ("pressed escape");
			break;
		case "call":
			// The call's result is printed before the frame runs, so anything the method changes
			// on that frame shows only in a later show.
			Console.WriteLine (Call (words [1], words [2], words.Length > 3 ? words [3] : null));
			Engine.Frame ();
			break;
		case "scroll":
			// StartDrag and EndDrag go through Call, bracketing one frame in which the content is
			// shifted on x as if dragged; for example "scroll Chapters -600" moves
			// anchoredPosition.x from 0 to -600. The object for the shift is found with
			// GameObject.Find, while Call searches Engine.objects.
			Console.WriteLine (Call (words [1], "StartDrag", null));
			RectTransform content = GameObject.Find (words [1])?.GetComponent<RectTransform> ();
			if (content != null)
				content.anchoredPosition = new Vector2 (content.anchoredPosition.x + Number (words [2]), content.anchoredPosition.y);
			Engine.Frame ();
			Console.WriteLine (content == null ? "nothing moved" : "moved " + words [1] + " by " + words [2]);
			Console.WriteLine (Call (words [1], "EndDrag", null));
			break;
		case "touch":
			// Each touch takes three words, PHASE X Y; integer division drops an incomplete
			// trailing group, so "touch began 10 20 moved" makes one touch, and a bare "touch"
			// makes none, which lifts all touches.
			Touch[] touches = new Touch[(words.Length - 1) / 3];
			// The phase name is parsed ignoring case, so "began" and "Began" both give
			// TouchPhase.Began.
			for (int i = 0; i < touches.Length; i++)
				touches [i] = new Touch { phase = Enum.Parse<TouchPhase> (words [3 * i + 1], true), position = new Vector2 (Number (words [3 * i + 2]), Number (words [3 * i + 3])) };
			Input.SetTouches (touches);
			Engine.Frame ();
			Console.WriteLine (touches.Length == 0 ? "touches lifted" : "touches " + string.Join (", ", touches.Select (t => t.phase + " at " + t.position.x + " " + t.position.y)));
			break;
		case "point":
			// Projects a world point through the main camera and rounds it to whole pixels; no
			// frame runs.
			Vector3 pixel = Camera.main.WorldToScreenPoint (new Vector3 (Number (words [1]), Number (words [2]), Number (words [3])));
			Console.WriteLine ("pixel " + Math.Round (pixel.x) + " " + Math.Round (pixel.y));
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("commands: frames N, down X Y, move X Y, up, key escape, call OBJECT METHOD [ARG], scroll OBJECT DX, touch [PHASE X Y]..., point X Y Z, show");
			break;
		}
	}

	/// <summary>
	/// Calls a public method of the named object or of one of its components, as a UI button or
	/// an animation event does.
	/// </summary>
	static string Call (string objectName, string methodName, string argument)
	{
		GameObject target = Engine.objects.FirstOrDefault (o => o.name == objectName);
		if (target == null)
			return "no object " + objectName;
		// The GameObject itself is tried first, then its components in GetComponents order. The
		// first method whose name and parameter count match is invoked, so overloads are told
		// apart by count only.
		foreach (object receiver in target.GetComponents<Component> ().Prepend<object> (target))
		{
			MethodInfo method = receiver.GetType ().GetMethods ().FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == (argument == null ? 0 : 1));
			if (method != null)
			{
				// The text is converted to the parameter's type with invariant culture; for
				// example "call HintsContainer ShowHintsBlock 1" turns "1" into the int 1. Text
				// that cannot be converted throws.
				object[] arguments = argument == null ? null : new[] { Convert.ChangeType (argument, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) };
				method.Invoke (receiver, arguments);
				return "called " + objectName + "." + methodName + (argument == null ? "" : " " + argument);
			}
		}
		return "no method " + methodName + " on " + objectName;
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		// Only objects active in the hierarchy are listed, in Engine.objects order.
		foreach (GameObject obj in Engine.objects.Where (o => o.activeInHierarchy))
		{
			Block block = obj.GetComponent<Block> ();
			if (block != null)
			{
				// The pixel is taken one unit above the block's root position.
				Vector3 pixel = Camera.main.WorldToScreenPoint (obj.transform.position + Vector3.up);
				Console.WriteLine (obj.name + " at " + obj.transform.position + " turn " + block.GetRotation () + " pixel " + Math.Round (pixel.x) + " " + Math.Round (pixel.y));
			}
			Text text = obj.GetComponent<Text> ();
			// Newlines are replaced with spaces, so each object keeps to one output line.
			if (text != null)
				Console.WriteLine (obj.name + " text: " + text.text.Replace ("\n", " "));
			Animator animator = obj.GetComponent<Animator> ();
			// Reads the Animator's _states and _integers directly; an animator with neither is
			// skipped.
			if (animator != null && animator._states.Count + animator._integers.Count > 0)
				Console.WriteLine (obj.name + " animator: " + string.Join (", ", animator._states.Values.Concat (animator._integers.Select (p => p.Key + "=" + p.Value))));
		}
		// The coin total is printed last, after every object.
		Console.WriteLine ("coins " + PlayerPrefs.GetInt ("UmbraCoin"));
	}
}
