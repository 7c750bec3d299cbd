using GooglePlayGames.BasicApi.Multiplayer;
namespace GooglePlayGames.BasicApi {

/// <summary>
/// shouldAutoAccept tells the handler whether to accept without prompting.
/// </summary>
public delegate void InvitationReceivedDelegate(global::GooglePlayGames.BasicApi.Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
