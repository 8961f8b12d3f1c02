/*
 * Builds AbilityDescription views inside a container Transform, in three forms: plain, rune-bound
 * or time reduction.
 */
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.UI
{
    public interface IAbilityDescriptionFactory
    {
        AbilityDescription CreateAbilityDescription(AbilityEntry entry, Transform container);

        /// <summary>
        /// The rune version also takes the rune id, a removal flag, a disabled ability and
        /// equipment data.
        /// </summary>
        AbilityDescription CreateRuneAbilityDescription(
            AbilityEntry entry, Transform container, int runeId, 
            bool canRemoveRune, AbilityEntry disabledAbility,
            EquipmentDataProvider equipmentData);

        AbilityDescription CreateTimeReductionDescription(Transform container);
    }
}
