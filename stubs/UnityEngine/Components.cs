// Stand-in for the Unity engine's animation, audio, rendering and UI components, and Application.
// Nothing is drawn or heard: an Animator keeps the last state played on each layer and its
// integers, and fires no animation events (example/ and the tests call those methods by name).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>
		/// Host side: the last state played on each layer, and the integers set.
		/// </summary>
		public Dictionary<string, string> _states = new Dictionary<string, string> ();
		public Dictionary<string, int> _integers = new Dictionary<string, int> ();

		public void Play (string stateName)
		{
			int dot = stateName.IndexOf ('.');
			_states [dot < 0 ? "Base Layer" : stateName.Substring (0, dot)] = stateName;
		}

		public void SetInteger (string name, int value)
		{
			_integers [name] = value;
		}

		public int GetInteger (string name)
		{
			int value;
			_integers.TryGetValue (name, out value);
			return value;
		}
	}

	/// <summary>
	/// There is no sound device: a source has no clip, so it is never heard playing.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get { return false; } }

		public void Play ()
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();

		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Canvas : Behaviour
	{
	}

	public class Sprite : Object
	{
	}

	public enum ApplicationInstallMode
	{
		Store,
		DeveloperBuild
	}

	/// <summary>
	/// A store player by default; host-settable.
	/// </summary>
	public static class Application
	{
		public static bool isEditor;
		public static ApplicationInstallMode installMode = ApplicationInstallMode.Store;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
}
