/*
 * Builds mercenary ability description widgets by instantiating one prefab under a given container
 * and returning it as the shared AbilityDescription type. Ability entries are looked up by id in
 * the ability data so that a type icon can be set. Rune descriptions log a warning and then take
 * the plain ability path.
 */
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Crusade.Components;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UI
{
    public class MercenaryAbilityDescriptionFactory : MonoBehaviour, IAbilityDescriptionFactory
    {
        [SerializeField]
        private MercenaryAbilityDescription _defaultPrefab;

        public AbilityDescription CreateAbilityDescription(AbilityEntry entry, Transform container)
        {
            var mercAbilityDesc = Instantiate<MercenaryAbilityDescription>(_defaultPrefab, container, false);
            var ability = DataHelper.AbilityData.GetAbilityById(entry.AbilityId);
            // The icon is set only when the ability has a mercenary icon id; otherwise the
            // instance is returned as instantiated.
            if (ability.MercIconId != null)
            {
                mercAbilityDesc.SetAbilityTypeIcon(ability.MercIconId);
            }
            return mercAbilityDesc;
        }

        public AbilityDescription CreateTimeReductionDescription(Transform container)
        {
            return Instantiate<MercenaryAbilityDescription>(_defaultPrefab, container, false);
        }

        public AbilityDescription CreateRuneAbilityDescription(AbilityEntry entry, Transform container, int runeId, bool canRemoveRune, AbilityEntry disabledAbility, UnityUI.EquipmentDataProvider equipmentData)
        {
            Logger.Warning("Rune abilities for mercs not implemented");
            return CreateAbilityDescription(entry, container);
        }
    }
}
