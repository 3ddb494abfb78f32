/*
 * Turns a drag from a start point to the current point into an axis value measured in hundredths
 * of the smaller screen side, zeroing each axis inside the dead zone. Setup must run first, or the
 * unit stays at one pixel.
 */
using UnityEngine;

public class Joystick {

	public Vector3 _joystickStart = Vector3.zero;
	public Vector3 _joystickCurrent = Vector3.zero;
	private float _screenUnit = 1.0f;
	public float _deadZone = 10f;

	public void Setup()
	{
		_screenUnit = Mathf.Min (Screen.width, Screen.height) / 100.0f;
	}

	public Vector3 GetAxis()
	{
		// On a 1080x1920 screen the unit is 10.8 px, so a 100 px drag gives about 9.3, which is
		// below the default dead zone of 10 and reads as 0.
		Vector3 releativePosition = ((_joystickCurrent - _joystickStart) / _screenUnit);
		float horizontalAxis = (Mathf.Abs(releativePosition.x) < _deadZone) ? 0 : releativePosition.x;
		float verticalAxis = (Mathf.Abs(releativePosition.y) < _deadZone) ? 0 : releativePosition.y;
		Vector3 axis = new Vector3(horizontalAxis, verticalAxis, 0f);
		return axis;
	}
}
