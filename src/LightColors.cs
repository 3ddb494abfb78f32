using UnityEngine;

/// <summary>
/// Also runs in the editor, so the colour updates while editing without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class LightColors : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// sharedMaterial changes the material asset itself, so every renderer using it takes this
		// light's colour.
		gameObject.GetComponent<Renderer>().sharedMaterial.color = gameObject.GetComponent<Light>().color;
	}
}
