/*
 * Whether a clan member reward can be collected or is short of resources.
 */
namespace Sh.ServerInteraction
{
    public enum ClanMemberRewardStatus
    {
        READY_FOR_COLLECT = 1,
        NOT_ENOUGH_RESOURCE = 2,
    }
}
