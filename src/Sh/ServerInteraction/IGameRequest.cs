/*
 * A game command sent to the server. It is given a command number and builds its full message from
 * the session id and resend count. It completes with either a response or an error, and flags
 * whether it needs authorization and a disconnect icon.
 */
namespace Sh.ServerInteraction
{
    public interface IGameRequest
    {
        void SetCommandNumber(int lastSentCommandNumber);

        bool IsFlushing();

        BaseRequest CreateFullMessage(string sessionId, int currentResendCount);

        int GetCommandNumber();

        void Complete(BaseResponse response, string error);

        BaseRequest GetRequestData();
        BaseRequest.Types.Type GetRequestType();

        bool IsLogDisabled { get; }

        bool ShouldBeAuthorized();

        bool ShouldDisplayDisconnectIcon();
    }
}
