/*
 * Static helpers: opens a Twitter intent with escaped text, reports achievements and the score to
 * Google Play Games, and offers two quick sine approximations. An Achievements value is the index
 * into a parallel array of Play Games IDs. Report callbacks find the object tagged
 * PlayerPreferences and record successes on it. Failed incremental reports add their steps to
 * per-category counters there instead.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public static class Functions
{
	/* TWEET THIS !!! */

	private const string TWITTER_ADDRESS = "http://twitter.com/intent/tweet";
	private const string TWEET_LANGUAGE = "en";
	/**
	 * Given a string (text) this function will open Twitter and create a tweet
	 * with that text. The text is escaped for use in the URL.
	 */
	public static void ShareToTwitter(string textToDisplay)
	{
		// Both query values are URL-escaped, so spaces, ampersands or other reserved characters in
		// the text can't break the query string.
		Application.OpenURL(TWITTER_ADDRESS + 
			"?text=" + WWW.EscapeURL(textToDisplay) +
			"&lang=" + WWW.EscapeURL(TWEET_LANGUAGE));
	}

	private static readonly string[] achievementsIOS = new string[]{
		"Escaped1", // escaped1 = 0,
		"Escaped2", // escaped2 = 1,
		"Escaped3", // escaped3 = 2,
		"Escaped4", // escaped4 = 3
		"Freedom", // freedom = 4
		"Boom1", //boom1 = 5,
		"Boom50", // boom50 = 6,
		"Boom500", // boom500 = 7,
		"NeedGreenpeace1", // greenpeace1 = 8,
		"NeedGreenpeace50", // greenpeace50 = 9,
		"NeedGreenpeace100", // greenpeace100 = 10,
		"DontScareMe10", // dontscare10 = 11,
		"DontScareMe100", // dontscare100 = 12,
		"DontScareMe1000", // dontscare1000 = 13,
		"Hospital2", // hospital2 = 14,
		"Hospital200", // hospital200 = 15,
		"Hospital600", // hospital600 = 16,
		"Miner30", // miner30 = 17,
		"Miner500", // miner500 = 18,
		"Miner3000", // miner3000 = 19,
		"Fireman500", // fireman500 = 20,
		"Fireman30000", // fireman30000 = 21,
		"Fireman100000" // fireman100000 = 22,
	};
	/// <summary>
	/// Holds one Play Games ID per Achievements value, in enum order; the cast enum value indexes
	/// this array, so entries must stay aligned with the enum.
	/// </summary>
	private static readonly string[] achievementsAndroid = new string[]{
		"CgkIzb2a3eEFEAIQAg", // escaped1 = 0,
		"CgkIzb2a3eEFEAIQAw", // escaped2 = 1,
		"CgkIzb2a3eEFEAIQBA", // escaped3 = 2,
		"CgkIzb2a3eEFEAIQBQ", // escaped4 = 3
		"CgkIzb2a3eEFEAIQBg", // freedom = 4
		"CgkIzb2a3eEFEAIQBw", //boom1 = 5,
		"CgkIzb2a3eEFEAIQCA", // boom50 = 6,
		"CgkIzb2a3eEFEAIQCQ", // boom500 = 7,
		"CgkIzb2a3eEFEAIQCg", // greenpeace1 = 8,
		"CgkIzb2a3eEFEAIQCw", // greenpeace50 = 9,
		"CgkIzb2a3eEFEAIQDA", // greenpeace100 = 10,
		"CgkIzb2a3eEFEAIQDQ", // dontscare10 = 11,
		"CgkIzb2a3eEFEAIQDg", // dontscare100 = 12,
		"CgkIzb2a3eEFEAIQDw", // dontscare1000 = 13,
		"CgkIzb2a3eEFEAIQEA", // hospital2 = 14,
		"CgkIzb2a3eEFEAIQEQ", // hospital200 = 15,
		"CgkIzb2a3eEFEAIQEg", // hospital600 = 16,
		"CgkIzb2a3eEFEAIQEw", // miner30 = 17,
		"CgkIzb2a3eEFEAIQFA", // miner500 = 18,
		"CgkIzb2a3eEFEAIQFQ", // miner3000 = 19,
		"CgkIzb2a3eEFEAIQFg", // fireman500 = 20,
		"CgkIzb2a3eEFEAIQFw", // fireman30000 = 21,
		"CgkIzb2a3eEFEAIQGA"  // fireman100000 = 22,
	};

	/// <summary>
	/// Progress is a percentage; only a successful report of 100 or more marks the achievement as
	/// reported, and only when an object tagged PlayerPreferences exists.
	/// </summary>
	public static void ReportAchievementProgress(Achievements achievementID, double progress){
		GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementsAndroid[(int)achievementID], progress, (bool result) => {
			Debug.Log(result ? "Reported achievement " + achievementID + " with " + progress : "Failed to report achievement");
			if(result && progress >= 100d){
				GameObject go = GameObject.FindWithTag("PlayerPreferences");
				if(go){
					PlayerPreferences pp = go.GetComponent<PlayerPreferences>();
					pp.AchievementsReported[(int)achievementID] = true;
				}
			}
		});
	}
	/// <summary>
	/// When origSteps is 0 or more, it replaces steps as the count saved on failure; the default -1
	/// keeps steps. E.g. steps 5 with origSteps 20 failing for miner500 adds 20 to
	/// BrokenBlocksToUpdate.
	/// </summary>
	public static void ReportIncrementalAchievementProgress(Achievements achievementID, int steps, int origSteps = -1){
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(achievementsAndroid[(int)achievementID], steps, (bool result) => {
			Debug.Log(result ? "Reported achievement " + achievementID + " with " + steps : "Failed to report achievement");
			if(result){
				GameObject go = GameObject.FindWithTag("PlayerPreferences");
				if(go){
					PlayerPreferences pp = go.GetComponent<PlayerPreferences>();
					pp.AchievementStepsReported[(int)achievementID] += steps;
				}
			}else{
				GameObject go = GameObject.FindWithTag("PlayerPreferences");
				if(go){
					PlayerPreferences pp = go.GetComponent<PlayerPreferences>();
					// Achievements not listed here, such as greenpeace1 or hospital2, fall to
					// default, and their failed steps are not kept.
					switch(achievementID){
					default:
						break;
					case Achievements.greenpeace50:
					case Achievements.greenpeace100:
						pp.GreenPeaceToUpdate += (origSteps > -1) ? origSteps : steps;
						break;
					case Achievements.hospital200:
					case Achievements.hospital600:
						pp.HospitalToUpdate += (origSteps > -1) ? origSteps : steps;
						break;
					case Achievements.miner30:
					case Achievements.miner500:
					case Achievements.miner3000:
						pp.BrokenBlocksToUpdate += (origSteps > -1) ? origSteps : steps;
						break;
					case Achievements.fireman500:
					case Achievements.fireman30000:
					case Achievements.fireman100000:
						pp.FiremanToUpdate += (origSteps > -1) ? origSteps : steps;
						break;
					}
				}
			}
		});
	}
	/// <summary>
	/// Posts the score to one fixed leaderboard ID; the outcome is only logged.
	/// </summary>
	public static void ReportScoreProgress(long score){
		GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(score, "CgkIzb2a3eEFEAIQAQ", (bool result) => {
			Debug.Log(result ? "Reported score" : "Failed to report score");
		});
	}


	/// <summary>
	/// Approximates sin(2πx), so x is in full turns, with a parabola built from 4/π and 4/π²: x =
	/// 0.25 gives t ≈ 1.5708, then 2.0 − 1.0 = 1.0.
	/// </summary>
	public static float SinLowP(float x){
		// convert to -PI..PI
		float t = (x * 2 * Mathf.PI);
		
		// One wrap by 2π brings t into −π..π only when x lies within −1.5..1.5; larger inputs are
		// not reduced further.
		t = t < -Mathf.PI ? t + (2*Mathf.PI) : t > Mathf.PI ? t - (2*Mathf.PI) : t;
		
		return (1.2732395f * t) + ( .40528473f * t * t * ( t < 0 ? 1 : -1));
	}
	/// <summary>
	/// Takes x in radians and refines the same parabola: x = π/6 ≈ 0.5236 gives 0.5556 from the
	/// parabola, corrected to 0.5000.
	/// </summary>
	public static float SinHighP(float x){
		x = x < -Mathf.PI ? x + (2*Mathf.PI) : x > Mathf.PI ? x - (2*Mathf.PI) : x;
		
		float retVal = 0;

		if(x < 0){
			retVal = (1.2732395f * x) + ( .40528473f * ( x ) * ( x ));
			// For a negative retVal, retVal * -retVal equals retVal·|retVal|, so every branch
			// computes 0.225·(y·|y| − y) + y.
			if(retVal < 0){
				retVal = .225f *  (retVal * -retVal - retVal) + retVal; 
			}else{
				retVal = .225f *  (retVal * retVal - retVal) + retVal;
			}
		}else{
			retVal = (1.2732395f * x) - ( .40528473f * ( x ) * ( x ));
			if(retVal < 0){ 
				retVal = .225f *  (retVal * -retVal - retVal) + retVal; 
			}else{
				retVal = .225f *  (retVal * retVal - retVal) + retVal;
			}
		}
		
		return retVal;
	}
}
