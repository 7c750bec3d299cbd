using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	/// <summary>
	/// Platform hooks; GetPlayerStats delivers its result through the callback with a status code
	/// rather than returning it.
	/// </summary>
	internal  interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
		
		TokenClient CreateTokenClient(bool reset);
		
		void SetGravityForPopups(IntPtr apiClient, GooglePlayGames.BasicApi.Gravity gravity);
		
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, GooglePlayGames.BasicApi.PlayerStats> callback);
	}
}
