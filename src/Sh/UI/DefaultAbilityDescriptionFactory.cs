/*
 * Creates ability description views by instantiating serialized prefabs under a container without
 * keeping world position. The two plain variants ignore their arguments beyond the container and
 * do no setup of their own, while the rune variant instantiates the rune prefab and initialises it
 * with the rune looked up by id, the disabled ability, equipment data and whether the rune can be
 * removed.
 */
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;

namespace Sh.UI
{
    public class DefaultAbilityDescriptionFactory : MonoBehaviour, IAbilityDescriptionFactory
    {
        [SerializeField] private AbilityDescription _defaultPrefab;
        [SerializeField] private RuneAbilityDescription _withRunePrefab;

        public AbilityDescription CreateAbilityDescription(AbilityEntry entry, Transform container)
        {
            return Instantiate(_defaultPrefab, container, false);
        }

        public AbilityDescription CreateTimeReductionDescription(Transform container)
        {
            return Instantiate(_defaultPrefab, container, false);
        }

        public AbilityDescription CreateRuneAbilityDescription(AbilityEntry entry, Transform container, int runeId, bool canRemoveRune, AbilityEntry disabledAbility, EquipmentDataProvider equipmentData)
        {
            var description = Instantiate(_withRunePrefab, container, false);
            description.InitWithRune(DataHelper.Runes.GetRune(runeId), disabledAbility, equipmentData, canRemoveRune);
            return description;
        }
    }
}
