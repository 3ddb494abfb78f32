using UnityEngine;

public class ShadowTestBlock : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Scaling by deltaTime keeps the spin at 100 degrees per second around y at any frame
        // rate.
        transform.Rotate(0f, 100f * Time.deltaTime, 0f);
    }
}
