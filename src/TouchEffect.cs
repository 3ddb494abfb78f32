using UnityEngine;

public class TouchEffect : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void End ()
	{
		// Destroys the whole GameObject, not just this component. Destruction takes effect after
		// the current frame.
		Destroy (gameObject);
	}
}
