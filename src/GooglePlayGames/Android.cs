/*
 * Internal contracts for the platform layer: IClientImpl creates token clients and platform
 * configuration, and fetches player stats for a native API client pointer through a status
 * callback. TokenClient gets access tokens, ID tokens and email, in both direct and callback
 * forms. ReportProgress reports a numeric progress for an id and returns a bool result through its
 * callback.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		TokenClient CreateTokenClient(string playerId, bool reset);

		PlatformConfiguration CreatePlatformConfiguration();

		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}

	internal interface TokenClient
	{
		string GetAccessToken();

		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		string GetEmail();

		void SetRationale(string rationale);

		void GetEmail(Action<CommonStatusCodes, string> callback);
	}

	internal delegate void ReportProgress(string id, double progress,
		Action<bool> callback);
}
