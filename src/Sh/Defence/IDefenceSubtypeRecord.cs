/*
 * A read-only view of one defence subtype: its grade data, whether it is applied, its owning type
 * and its events, with CheckApplyRestrictions giving the reason it cannot be applied.
 */
using Sh.Settings;

namespace Sh.Defence
{
    public interface IDefenceSubtypeRecord
    {
        event VoidDelegate OnAppliedStateChanged;

        event VoidDelegate OnUpgrade;

        int Id { get; }

        int Grade { get; }

        DefenceSubtype Data { get; }

        DefenceSubtype.Types.DefenceSubtypeGrade GradeData { get; }

        bool IsApplied { get; }

        IDefenceTypeRecord Type { get; }

        bool CheckApplyRestrictions(out string lockedDescription);
    }
}
