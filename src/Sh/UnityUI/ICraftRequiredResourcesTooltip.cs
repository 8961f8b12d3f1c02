/*
 * Tooltip initialized from an array of required craft resource entries.
 */
namespace Sh.UnityUI
{
    public interface ICraftRequiredResourcesTooltip
    {
        void Init(CraftRequiredResourcesData[] data);
    }
}
