// Stand-in for the Google Play Games plug-in (not its code): the sign-in and achievements service is
// not here. It keeps each achievement's progress and steps and each leaderboard's best score on this
// machine and answers through the callback: true for a signed-in player, as the player starts;
// a host that sets signedIn to false plays a signed-out player, for whom every call answers false
// and keeps nothing.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public bool signedIn = true;
		public readonly Dictionary<string, double> achievementProgress = new Dictionary<string, double>();
		public readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

		/// <summary>Progress is a percentage; the highest one reported is kept.</summary>
		public void ReportProgress (string achievementID, double progress, Action<bool> callback) {
			if (signedIn) {
				double before;
				achievementProgress.TryGetValue(achievementID, out before);
				achievementProgress[achievementID] = Math.Max(before, progress);
			}
			callback(signedIn);
		}

		public void IncrementAchievement (string achievementID, int steps, Action<bool> callback) {
			if (signedIn) {
				int before;
				achievementSteps.TryGetValue(achievementID, out before);
				achievementSteps[achievementID] = before + steps;
			}
			callback(signedIn);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			if (signedIn) {
				long best;
				bestScores[board] = bestScores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			}
			callback(signedIn);
		}
	}
}
