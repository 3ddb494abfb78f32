// Stand-in for the Google Analytics plug-in, an analytics service: it prints what would be sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	static GoogleAnalyticsV4 __instance;

	void Awake ()
	{
		__instance = this;
	}

	public static GoogleAnalyticsV4 getInstance ()
	{
		return __instance;
	}

	public void StartSession ()
	{
		Debug.Log ("Analytics: start session");
	}

	public void LogScreen (string title)
	{
		Debug.Log ("Analytics: screen " + title);
	}

	public void DispatchHits ()
	{
		Debug.Log ("Analytics: dispatch hits");
	}
}
