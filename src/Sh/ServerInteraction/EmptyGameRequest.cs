/*
 * Builds requests that have no payload: the full message adds the session id and resend count to
 * the type, operation time and command number, while the request data leaves both out. Whether the
 * request needs authorization and shows the disconnect icon is decided from its type alone.
 */
namespace Sh.ServerInteraction
{
    /// <summary>
    /// A request that carries nothing beyond its type.
    /// </summary>
    public class EmptyGameRequest : GameRequest
    {
        public EmptyGameRequest(BaseRequest.Types.Type type)
                : base(type)
        {
        }

        public override BaseRequest CreateFullMessage(string sessionId, int resendCount)
        {
            // Only the message actually posted carries the session id, and a resend count of 0 is
            // passed as null.
            return new BaseRequest(GetRequestType(), GetOperationTime(), GetCommandNumber(), sessionId, resendCount == 0 ? null : (int?) resendCount);
        }

        public override BaseRequest GetRequestData()
        {
            // Carries the same three values as the full message but no session id or resend count.
            return new BaseRequest(GetRequestType(), GetOperationTime(), GetCommandNumber(), null, null);
        }

        public override bool ShouldBeAuthorized()
        {
            return IsAuthorizedRequestType(GetRequestType());
        }

        public override bool ShouldDisplayDisconnectIcon()
        {
            return ShouldDisplayDisconnectIconOnType(GetRequestType());
        }
    }
}
