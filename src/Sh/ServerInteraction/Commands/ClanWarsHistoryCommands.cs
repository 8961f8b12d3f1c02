using Sh.ServerInteraction;
using Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// The clan's past wars: the list goes to the open history dialog; a past war's result comes
    /// back as a finished clan war state.
    /// </summary>
    public static class ClanWarsHistoryCommands
    {
        public static void ProcessClanWarsHistory(BaseResponse baseResponse)
        {
            ClanWarsHistoryResponse response = baseResponse.GetExtension(ClanWarsHistoryResponse.Cmd);
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ClanWarsHistoryDialog>(dialog => dialog.Init(response.EntriesList));
        }

        public static void RequestGetClanWarsHistory()
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_CLAN_WARS_HISTORY));
        }

        public static void RequestGetClanWarResult(long clanWarId)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<ClanWarIdRequest>(BaseRequest.Types.Type.GET_CLAN_WAR_RESULT,
                ClanWarIdRequest.Cmd, new ClanWarIdRequest(clanWarId, null)));
        }
    }
}
