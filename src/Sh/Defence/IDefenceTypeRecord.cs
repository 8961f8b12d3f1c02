/*
 * Two read-only contracts for a defence type. IDefenceTypeRecord exposes the type's id, grade,
 * settings data, subtypes, selected subtype, unlock checks and upgrade price. It also hands out an
 * IUpgradeState that reports a running upgrade's left, completed and full times. Unlock, upgrade
 * start and upgrade completion are signalled through parameterless VoidDelegate events.
 */
using Sh.Settings;

namespace Sh.Defence
{
    public interface IDefenceTypeRecord
    {
        event VoidDelegate OnUnlocked;

        int Id { get; }

        int Grade { get; }

        bool HasUpgrade();

        DefenceType Data { get; }

        IUpgradeState UpgradeState { get; }

        System.Collections.Generic.IEnumerable<IDefenceSubtypeRecord> GetSybTypes();

        DefenceRestrictionsHelper.CheckResult IsUnlocked();

        DefenceRestrictionsHelper.CheckResult IsUpgradeUnlocked();

        IDefenceSubtypeRecord GetSelectedSubtype();

        ResourcesCollection GetUpgradePrice();
    }

    public interface IUpgradeState
    {
        event VoidDelegate OnUpgradeComplete;
        event VoidDelegate OnUpgradeStart;

        bool IsUpgrading();

        int GetLeftUpdateTime();

        int GetCompletedUpgradeTime();

        int GetFullUpgradeTime();

        bool IsUpgradeComplete();
    }
}
