/*
 * Two shorthand tests on request enums: a result succeeds only when it is Success, and a state
 * counts as finished when Finished or Cancelled.
 */
namespace Sh.ResourceLoading.Requests
{
    public static class ResourcesRequestStateExtensions
    {
        public static bool Succeeded(this ResourcesRequestResult state)
        {
            return state == ResourcesRequestResult.Success;
        }
        
        public static bool Finished(this ResourcesRequestState state)
        {
            return state == ResourcesRequestState.Finished || state == ResourcesRequestState.Cancelled;
        }
    }
}
