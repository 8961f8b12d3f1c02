/*
 * Stages of reward collection: in progress, waiting for a response, available, then collected.
 */
namespace Sh.Quests
{
    public enum RewardCollectState
    {
        InProgress = 0,
        WaitForResponse = 1,
        Available = 2,
        Collected = 3
    }
}
