using UnityEngine;

public class SoundController : MonoBehaviour
{
	/// <summary>
	/// Assigned in the inspector.
	/// </summary>
	public AudioSource _bgmSource;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
