using System;
using Sh.ServerInteraction;

namespace Scripts.ServerInteraction.Commands
{
    /// <summary>
    /// The rate-me dialog's state is kept by the server: it arrives to the subscribers of
    /// OnStateInit and is sent back after each answer.
    /// </summary>
    public static class RateMeCommands
    {
        public static event Action<RateMeState> OnStateInit;

        public static void ProcessResponse(BaseResponse response)
        {
            RateMeStateResponse stateResponse = response.GetExtension(RateMeStateResponse.Cmd);
            OnStateInit?.Invoke(stateResponse.State);
        }

        public static void SendState(RateMeState state)
        {
            ServerConnector.Instance.Send(new ExtendedGameRequest<RateMeStateRequest>(BaseRequest.Types.Type.SET_RATE_ME_STATE,
                RateMeStateRequest.Cmd, new RateMeStateRequest(state)));
        }
    }
}
