/*
 * Delegate that reports progress for an ID, with a callback given a success flag.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
