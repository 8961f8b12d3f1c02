/*
 * One reward tier of the global progress: a required progress value, unlocked and collected flags,
 * a collect attempt, and an event raised when the collected state changes.
 */
using System;
using Sh.Settings;

namespace Sh.Festivals.GlobalProgress
{
    public interface IFestivalGlobalProgressReward
    {
        event Action CollectedStateChanged;

        long GetRequiredProgress();

        bool IsUnlockedByProgress();

        bool IsCollected();

        void TryCollect();

        Reward GetRewardForDisplay();
    }
}
