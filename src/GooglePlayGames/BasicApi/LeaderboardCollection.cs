/*
 * Selects a public or social leaderboard collection, numbered 1 and 2.
 */
namespace GooglePlayGames.BasicApi {

public enum LeaderboardCollection {Public=1,Social=2}
}
