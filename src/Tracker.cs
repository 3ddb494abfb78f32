using UnityEngine;

public class Tracker : MonoBehaviour
{
	public GoogleAnalyticsV4 googleAnalytics;

	// Use this for initialization
	void Start ()
	{
		Debug.Log (GoogleAnalyticsV4.getInstance ());
		// Skips the session when no shared instance exists. The screen is logged under the scene's
		// name, and DispatchHits sends queued hits right away.
		if (GoogleAnalyticsV4.getInstance ()) {
			Debug.Log (googleAnalytics);
			googleAnalytics.StartSession ();
			googleAnalytics.LogScreen (gameObject.scene.name);
			googleAnalytics.DispatchHits ();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
