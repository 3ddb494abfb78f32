using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed = 1.0f;

	// Use this for initialization
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		// Orbits the world origin around the Y axis at speed degrees per second. With speed 90, it
		// makes a quarter turn each second. Only position changes, not facing.
		transform.position = RotatePointAroundPivot(transform.position, Vector3.zero, new Vector3(0, speed * Time.deltaTime, 0));
	}

	public Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Vector3 angles) 
	{
		Vector3 dir = point - pivot; // get point direction relative to pivot
		// Quaternion.Euler takes degrees.
		dir = Quaternion.Euler(angles) * dir; // rotate it
		point = dir + pivot; // calculate rotated point
		return point; // return it
	}
}
