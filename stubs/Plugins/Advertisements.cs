// Stand-in for Unity Ads, an ad service: no ad is shown. An ad is ready and ends finished unless
// a test says otherwise (the members marked host side).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>
		/// Host side: whether an ad is ready, and how the next one shown ends.
		/// </summary>
		public static bool __ready = true;
		public static ShowResult __result = ShowResult.Finished;

		public static bool IsReady (string placementId)
		{
			return __ready;
		}

		public static void Show (string placementId, ShowOptions showOptions)
		{
			Debug.Log ("Ad " + placementId + ": " + __result);
			showOptions.resultCallback (__result);
		}
	}
}
