/*
 * Lifecycle stage of a resource request, including cancelled and retry-wait states.
 */
namespace Sh.ResourceLoading.Requests
{
    public enum ResourcesRequestState
    {
        NotStarted,
        Loading,
        Cancelled,
        WaitingForRetry,
        Finished
    }
}
