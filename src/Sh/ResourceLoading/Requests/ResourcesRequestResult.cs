/*
 * Outcome of a resource request, with failures split by cause.
 */
namespace Sh.ResourceLoading.Requests
{
    public enum ResourcesRequestResult
    {
        Unknown,
        Failed,
        FailedNoFreeSpace,
        FailedBrokenResource,
        Success
    }
}
