// Stand-in for the Unity engine's input, time, screen and camera. There is no device here: the
// host sets the mouse, the touches and a key press (the members marked host side), and the camera
// maps screen pixels to perspective rays and back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static bool __button, __buttonDown, __buttonUp;
		static Touch[] __touches = new Touch[0];
		static HashSet<KeyCode> __keysDown = new HashSet<KeyCode> ();

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount { get { return __touches.Length; } }

		public static Touch GetTouch (int index)
		{
			return __touches [index];
		}

		public static bool GetButton (string buttonName)
		{
			return __button;
		}

		public static bool GetButtonDown (string buttonName)
		{
			return __buttonDown;
		}

		public static bool GetButtonUp (string buttonName)
		{
			return __buttonUp;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return __keysDown.Contains (key);
		}

		/// <summary>
		/// Host side: the mouse at a screen pixel, with "Fire1" held or not. A press or a release
		/// holds for one frame.
		/// </summary>
		public static void SetMouse (Vector3 position, bool held)
		{
			mousePosition = position;
			__buttonDown = held && !__button;
			__buttonUp = !held && __button;
			__button = held;
		}

		/// <summary>
		/// Host side: the touches of the frames to come. As on a device, after each frame a touch
		/// that began is stationary and one that ended or was cancelled is gone.
		/// </summary>
		public static void SetTouches (params Touch[] touches)
		{
			__touches = touches;
		}

		/// <summary>
		/// Host side: a key pressed for one frame.
		/// </summary>
		public static void PressKey (KeyCode key)
		{
			__keysDown.Add (key);
		}

		internal static void EndFrame ()
		{
			__buttonDown = __buttonUp = false;
			__keysDown.Clear ();
			__touches = __touches.Where (t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled).Select (t => new Touch { phase = t.phase == TouchPhase.Began ? TouchPhase.Stationary : t.phase, position = t.position }).ToArray ();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Advances by deltaTime at the start of each frame.
		/// </summary>
		public static float time { get; set; }

		public static float deltaTime { get; set; } = 0.02f;
	}

	public static class Screen
	{
		/// <summary>
		/// Host-settable.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>
		/// The first active camera.
		/// </summary>
		public static Camera main {
			get { return Engine.__objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled); }
		}

		Vector2 ViewSize ()
		{
			float height = System.MathF.Tan (fieldOfView * Mathf.Deg2Rad / 2f);
			return new Vector2 (height * Screen.width / Screen.height, height);
		}

		public Ray ScreenPointToRay (Vector3 pos)
		{
			Vector2 size = ViewSize ();
			Vector3 direction = new Vector3 ((2f * pos.x / Screen.width - 1f) * size.x, (2f * pos.y / Screen.height - 1f) * size.y, 1f);
			return new Ray (transform.position, transform.rotation * direction);
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector2 size = ViewSize ();
			Vector3 v = Quaternion.Inverse (transform.rotation) * (position - transform.position);
			return new Vector3 ((v.x / v.z / size.x + 1f) * Screen.width / 2f, (v.y / v.z / size.y + 1f) * Screen.height / 2f, v.z);
		}
	}
}
