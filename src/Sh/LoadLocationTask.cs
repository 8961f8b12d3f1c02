using Sh.ServerInteraction;

namespace Sh
{
    /// <summary>
    /// Loading step that asks the server for the player's location; LocationResponseCommand
    /// loads it, then the step is done.
    /// </summary>
    public class LoadLocationTask : LoadingBaseTask
    {
        protected override void Perform()
        {
            EmptyGameRequest request = new EmptyGameRequest(BaseRequest.Types.Type.LOCATION);
            request.SetAnyResponseCompleteDelegate(response =>
            {
                if (response.Type == BaseResponse.Types.Type.LOCATION)
                {
                    // The location's command pack has been handled with it.
                    AfterLocationLoadedCommands.Instance.CallCommandPackProcessedAfterLocationLoaded();
                    Finished();
                }
            }, null);
            ServerConnector.Instance.Send(request);
        }
    }
}
