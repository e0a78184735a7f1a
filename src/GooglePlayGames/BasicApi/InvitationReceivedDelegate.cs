/*
 * Declares a callback for a received multiplayer invitation, with an auto-accept flag.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    public delegate void InvitationReceivedDelegate(Invitation invitation,
        bool shouldAutoAccept);
}
