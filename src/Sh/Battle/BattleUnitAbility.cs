/*
 * Wraps one ability a battle unit owns: it resolves the ability settings from the entry and, for
 * equipment of type SUPPLY_EQUIPMENT_3, stores that equipment tier's icon and rarity for artifact
 * popups. Its helpers pick a random start, result or land sound from the ability settings, and
 * return the land vibration pattern when one is set.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Battle
{
    public class BattleUnitAbility
    {
        public Ability Ability { get; private set; }

        public AbilityEntry AbilityEntry { get; private set; }

        public BattleObject.Types.AbilitySourceType SourceType { get; private set; }

        public string ArtifactIconId { get; private set; }

        public Rarity ArtifactRarity { get; private set; }

        /// <summary>
        /// With no source equipment, or equipment of any other type, ArtifactIconId stays null and
        /// ArtifactRarity keeps its default value.
        /// </summary>
        public BattleUnitAbility(AbilityEntry abilityEntry, BattleObject.Types.AbilitySourceType sourceType, EquipmentEntry sourceEquipment = null)
        {
            AbilityEntry = abilityEntry;
            Ability = DataHelper.AbilityData.GetAbilityByEntry(AbilityEntry);
            SourceType = sourceType;
            if (sourceEquipment != null)
            {
                var equipment = DataHelper.EquipmentData.GetEquipment(sourceEquipment.EquipmentId);
                if (equipment.Type == EquipmentType.SUPPLY_EQUIPMENT_3)
                {
                    ArtifactIconId = DataHelper.EquipmentData.GetEquipmentTier(sourceEquipment.TierId).Icon;
                    ArtifactRarity = equipment.Rarity;
                }
            }
        }

        /// <summary>
        /// Returns an empty string when there are no sounds; otherwise returns a uniformly random
        /// entry, since the int upper bound of Random.Range is exclusive. The result and land
        /// helpers below follow the same rule.
        /// </summary>
        public string GetRandomStartSound()
        {
            return Ability.StartSoundsNullOrEmpty
                ? string.Empty
                : Ability.StartSoundsList[UnityEngine.Random.Range(0, Ability.StartSoundsList.Count)];
        }

        public string GetRandomResultSound()
        {
            return Ability.ResultSoundsNullOrEmpty
                ? string.Empty
                : Ability.ResultSoundsList[UnityEngine.Random.Range(0, Ability.ResultSoundsList.Count)];
        }

        public string GetRandomLandSound()
        {
            return Ability.LandSoundsNullOrEmpty
               ? string.Empty
               : Ability.LandSoundsList[UnityEngine.Random.Range(0, Ability.LandSoundsList.Count)];
        }

        /// <summary>
        /// Returns null when the ability has no land vibration set.
        /// </summary>
        public VibroPattern? GetVibroPattern()
        {
            if (Ability.HasLandVibration)
            {
                return Ability.LandVibration;
            }

            return null;
        }
    }
}
