namespace Sh.ServerInteraction
{
    using Google.ProtocolBuffers;
    using Sh.Tutorial;

    /// <summary>
    /// Request that the running tutorial's actions see before it is sent: each current action gets
    /// OnPrepareTutorialDependedGameRequest with it (and may mark itself complete or hold the
    /// request back with SetFlushing).
    /// </summary>
    public class TutorialDependedGameRequest<TExtensionType> : ExtendedGameRequest<TExtensionType> where TExtensionType : IMessageLite
    {
        public TutorialDependedGameRequest(BaseRequest.Types.Type type, GeneratedExtensionLite<BaseRequest, TExtensionType> extension, TExtensionType data)
                : base(type, extension, data)
        {
            foreach (BaseTutorialAction action in ScheduledTutorialEntity.GetCurrentActions().ToArray())
            {
                action.OnPrepareTutorialDependedGameRequest(this);
            }
        }
    }
}
