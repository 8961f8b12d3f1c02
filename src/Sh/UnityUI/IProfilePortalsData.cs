/*
 * Profile portal data: the best level plus a HasBestLevel flag.
 */
using Sh.Portal;

namespace Sh.UnityUI
{
    public interface IProfilePortalsData
    {
        PortalLevel BestLevel { get; }
        bool HasBestLevel { get; }
    }
}
