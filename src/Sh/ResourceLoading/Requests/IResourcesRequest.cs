namespace Sh.ResourceLoading.Requests
{
    /// <summary>
    /// FailedBrokenResource is fixed at 3, so Success is 4; the values must not shift.
    /// </summary>
    public enum ResourcesRequestResult
    {
        /** Not finished */
        NotFinished,
        /** Request failed */
        Failed,
        /** Broken resource stored locally. Delete and reload */
        FailedBrokenResource = 3,
        /** Request is successful */
        Success,
    }

    public static class ResourcesRequestStateExtensions
    {
        public static bool Succeeded(this ResourcesRequestResult state)
        {
            return state == ResourcesRequestResult.Success;
        }
        
        /// <summary>
        /// A cancelled request also counts as finished, so polling loops end.
        /// </summary>
        public static bool Finished(this ResourcesRequestState state)
        {
            return state == ResourcesRequestState.Finished || state == ResourcesRequestState.Cancelled;
        }
    }

    public enum ResourcesRequestState
    {
        /** Request in progress */
        Request,
        /** Loading data in progress */
        Loading,
        /** Currently instantiating in progress */
        Instantiating,
        /** Finished */
        Finished,
        /** Cancelled */
        Cancelled,
    }
}
