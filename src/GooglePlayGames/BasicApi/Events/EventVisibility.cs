/*
 * Declares two event visibility states, Hidden as 1 and Revealed as 2.
 */
namespace GooglePlayGames.BasicApi.Events {

public enum EventVisibility {Hidden=1,Revealed=2}
}
