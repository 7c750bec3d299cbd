using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using INTERNAL = GooglePlayGames.OurUtils.Logger;

namespace GooglePlayGames
{
	/// <summary>
	/// Same shape as the ReportProgress call in Functions: ID, percentage and a success callback.
	/// </summary>
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
