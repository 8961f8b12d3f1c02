namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The player's premium account from the server: its features and the session's premium
    /// state.
    /// </summary>
    public static class PremiumAccountStateCommand
    {
        public static void Process(BaseResponse response)
        {
            PremiumAccountStateResponse state = response.GetExtension(PremiumAccountStateResponse.Cmd);
            Main.Instance.Session.Features.AddFromPremiumAccount(state.PremiumAccountId, state.EndTime, false);
        }
    }
}
