using System;

namespace Sh.ServerInteraction
{
    /// <summary>
    /// Votings: a vote is sent with the caller's callback; the votings' state goes to the
    /// session's vote controller.
    /// </summary>
    public static class VoteCommands
    {
        public static void Vote(int votingId, int result, Action<BaseResponse> onResponse)
        {
            var request = new ExtendedGameRequest<VoteRequest>(BaseRequest.Types.Type.VOTE, VoteRequest.Cmd, new VoteRequest(votingId, result));
            request.SetAnyResponseCompleteDelegate(onResponse, null);
            ServerConnector.Instance.Send(request);
        }

        public static void ProcessVotingResponce(BaseResponse response)
        {
            Main.Instance.Session.Vote.ProcessFromResponse(response.GetExtension(VotingsResponse.Cmd));
        }
    }
}
