namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// How long the player stays open to attack, kept by the session's owner.
    /// </summary>
    public static class AvailableForAttackCommand
    {
        public static void ProcessAvailableForAttackResponse(BaseResponse baseResponse)
        {
            AvailableForAttackResponse response = baseResponse.GetExtension(AvailableForAttackResponse.Cmd);
            Main.Instance.Session.Owner.AvailableForAttackTimeLeft = response.AvailableForAttackTime;
        }

        /// <summary>
        /// An attack on the player changes the time left and brings a new defence: both are asked for.
        /// </summary>
        public static void ProcessPlayerWasAttackedResponse(BaseResponse baseResponse)
        {
            ServerConnector.Instance.Send(new EmptyGameRequest(BaseRequest.Types.Type.GET_AVAILABLE_FOR_ATTACK_STATE),
                new EmptyGameRequest(BaseRequest.Types.Type.GET_NEW_DEFENDS));
        }
    }
}
