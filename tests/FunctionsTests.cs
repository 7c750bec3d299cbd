/*
 * Checks the static helpers in Functions: sharing text as a tweet, achievement and leaderboard
 * reporting, the two fast sine approximations, AES round trips and the secured number types. The
 * achievement tests make a tagged PlayerPreferences object and toggle signedIn on the shared
 * PlayGamesPlatform.Instance to drive both the success and the failure paths. The SceneTest
 * constructor sets signedIn back to true before each test.
 */
using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class FunctionsTests : SceneTest {

	/// <summary>
	/// The same singleton in every test; SceneTest does not clear its dictionaries, so stored
	/// progress and steps can carry over between tests.
	/// </summary>
	PlayGamesPlatform playGames = PlayGamesPlatform.Instance;

	PlayerPreferences MakePreferences () {
		PlayerPreferences pp = Make<PlayerPreferences>();
		// The tests depend on this tag to connect this preferences object to the flags and
		// counters that the reporting calls update.
		pp.gameObject.tag = "PlayerPreferences";
		return pp;
	}

	[Fact]
	public void ShareToTwitterOpensTheTweetAddressWithTheTextEscaped () {
		// Console output is captured for the length of the call, and finally restores the real
		// writer even if the call throws.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			Functions.ShareToTwitter("Scared & alive? 100%");
		} finally {
			Console.SetOut(console);
		}
		// Spaces become '+', and '&', '?' and '%' become %26, %3F and %25 in the query text.
		Assert.Contains("http://twitter.com/intent/tweet?text=Scared+%26+alive%3F+100%25&lang=en", output.ToString());
	}

	[Fact]
	public void OnlyASuccessfulProgressOf100MarksTheAchievementReported () {
		PlayerPreferences pp = MakePreferences();
		// A progress of 50 reaches the platform, but it does not mark the achievement as reported.
		Functions.ReportAchievementProgress(Achievements.boom50, 50);
		Assert.Equal(50, playGames.achievementProgress["CgkIzb2a3eEFEAIQCA"]);
		Assert.False(pp.AchievementsReported[(int)Achievements.boom50]);

		// While signed out, even a report of 100 leaves the flag false and the stored progress at
		// 50.
		playGames.signedIn = false;
		Functions.ReportAchievementProgress(Achievements.boom50, 100);
		Assert.False(pp.AchievementsReported[(int)Achievements.boom50]);
		Assert.Equal(50, playGames.achievementProgress["CgkIzb2a3eEFEAIQCA"]);

		playGames.signedIn = true;
		// After signing back in, 100 sets the flag for boom50 only; boom1 shows that the flags are
		// kept per achievement.
		Functions.ReportAchievementProgress(Achievements.boom50, 100);
		Assert.True(pp.AchievementsReported[(int)Achievements.boom50]);
		Assert.False(pp.AchievementsReported[(int)Achievements.boom1]);
	}

	[Fact]
	public void StepsAddUpOnSuccessAndGoBackToTheirGroupOnFailure () {
		PlayerPreferences pp = MakePreferences();
		int before;
		// TryGetValue leaves before at 0 when there is no entry, so the check stays relative to
		// any count left by earlier tests.
		playGames.achievementSteps.TryGetValue("CgkIzb2a3eEFEAIQEQ", out before);
		Functions.ReportIncrementalAchievementProgress(Achievements.hospital200, 3);
		Functions.ReportIncrementalAchievementProgress(Achievements.hospital200, 4);
		// 3 + 4 = 7 steps are recorded locally and added to the platform's count.
		Assert.Equal(7, pp.AchievementStepsReported[(int)Achievements.hospital200]);
		Assert.Equal(before + 7, playGames.achievementSteps["CgkIzb2a3eEFEAIQEQ"]);

		// While signed out, each failed report lands in its group's pending counter. For
		// greenpeace100 and fireman500 the third argument (9, 0) is what is stored, not the step
		// count. dontscare10's 8 is not counted as reported, and hospital200 keeps its 7.
		playGames.signedIn = false;
		Functions.ReportIncrementalAchievementProgress(Achievements.hospital600, 5);
		Functions.ReportIncrementalAchievementProgress(Achievements.greenpeace100, 2, 9);
		Functions.ReportIncrementalAchievementProgress(Achievements.miner30, 6);
		Functions.ReportIncrementalAchievementProgress(Achievements.fireman500, 1, 0);
		Functions.ReportIncrementalAchievementProgress(Achievements.dontscare10, 8);
		Assert.Equal(5, pp.HospitalToUpdate);
		Assert.Equal(9, pp.GreenPeaceToUpdate);
		Assert.Equal(6, pp.BrokenBlocksToUpdate);
		Assert.Equal(0, pp.FiremanToUpdate);
		Assert.Equal(0, pp.AchievementStepsReported[(int)Achievements.dontscare10]);
		Assert.Equal(7, pp.AchievementStepsReported[(int)Achievements.hospital200]);
	}

	[Fact]
	public void AScoreReachesTheGamesLeaderboard () {
		Functions.ReportScoreProgress(987654321);
		Assert.Equal(987654321, playGames.bestScores["CgkIzb2a3eEFEAIQAQ"]);
	}

	[Fact]
	public void TheFastSinesApproximateSin () {
		// SinLowP takes turns and SinHighP takes radians. For example, 0.25 turns is pi/2, where
		// both should be near 1. The tolerances are 0.06 and 0.002.
		foreach (float turns in new float[] { -0.9f, -0.4f, -0.25f, -0.1f, 0, 0.1f, 0.25f, 0.4f, 0.75f }) {
			double radians = turns * 2 * Math.PI;
			Assert.InRange(Functions.SinLowP(turns) - Math.Sin(radians), -0.06, 0.06);
			Assert.InRange(Functions.SinHighP((float)radians) - Math.Sin(radians), -0.002, 0.002);
		}
	}

	[Fact]
	public void AesRoundTripsTextAndBytesAcrossInstances () {
		AESKrypto first = new AESKrypto();
		string secret = first.Encrypt("mine shaft 7 · ünïcode");
		// Decrypting with a new instance shows that one instance's output can be read by any
		// other. The non-ASCII characters check that the string path keeps them.
		Assert.NotEqual("mine shaft 7 · ünïcode", secret);
		Assert.Equal("mine shaft 7 · ünïcode", new AESKrypto().Decrypt(secret));

		byte[] bytes = { 0, 1, 2, 250, 255, 17, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
		byte[] encrypted = first.Encrypt(bytes);
		// The 17 bytes fill one 16-byte AES block and spill into a second, padded one, which gives
		// 32 bytes of ciphertext.
		Assert.Equal(32, encrypted.Length);
		Assert.Equal(bytes, new AESKrypto().Decrypt(encrypted));
	}

	[Fact]
	public void SecuredValuesKeepTheirValuesThroughIncrementAndDecrement () {
		// Implicit conversions in and out; ++ and -- give plain arithmetic: 41 → 42 → 40.
		SecuredInt count = 41;
		count++;
		Assert.Equal(42, (int)count);
		count--;
		count--;
		Assert.Equal(40, (int)count);

		// Floats step by 1 as well: 2.5 → 3.5 → 1.5.
		SecuredFloat height = 2.5f;
		height++;
		Assert.Equal(3.5f, (float)height);
		height--;
		height--;
		Assert.Equal(1.5f, (float)height);

		// Never assigned: reads 0, as a default SecuredInt does.
		Assert.Equal(0f, (float)default(SecuredFloat));
	}
}
