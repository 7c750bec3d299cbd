/*
 * Callback type for a received invitation, with a flag telling whether to auto-accept it.
 */
using GooglePlayGames.BasicApi.Multiplayer;
namespace GooglePlayGames.BasicApi {

public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
