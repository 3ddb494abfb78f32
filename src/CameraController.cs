using UnityEngine;

public class CameraController : MonoBehaviour {

	public Transform target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns toward target every frame; target must be assigned.
		this.transform.LookAt(target);
	}
}
