/*
 * Internal interface for the platform client: it builds the platform configuration and the token
 * client, sets popup gravity on a native client pointer, and fetches player stats through a
 * callback.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
	internal interface IClientImpl
	{
		GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
		
		TokenClient CreateTokenClient(bool reset);
		
		void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
		
		void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
	}
}
