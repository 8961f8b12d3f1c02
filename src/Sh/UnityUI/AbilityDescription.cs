using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// An ability's localized description with its placeholders filled: from one entry, with the
    /// magic power bonus beside the values, as the range the ability can roll at a grade, or as
    /// that range now and at the next grade.
    /// </summary>
    public class AbilityDescription : MonoBehaviour
    {
        [SerializeField] private Text _description;
        [SerializeField] private string _valueColor = "#ffd200";
        [SerializeField] private string _magicPowerColor = "#b469ff";

        public static bool AbilityHasDescription(Ability ability)
        {
            return ability != null && !string.IsNullOrEmpty(ability.Description);
        }

        public static bool AbilityHasDescription(AbilityEntry entry)
        {
            return AbilityHasDescription(DataHelper.AbilityData.GetAbilityById(entry.AbilityId));
        }

        /// <summary>
        /// An ability without grades: the range that it can roll.
        /// </summary>
        public void InitWithAbility(Ability ability)
        {
            Show(ability.Id, BuildRange(ability.Id, 1));
        }

        /// <summary>
        /// Each value that magic power raises is followed by its bonus.
        /// </summary>
        public void InitWithMagicPower(AbilityEntry entry, int magicPower)
        {
            AbilityDescriptionReplacementsInfo replacements = Build(entry);
            var bonus = new AbilityDescriptionWithMagicPowerReplacementsInfoBuilder(entry, magicPower, _magicPowerColor, false)
                .Build(new AbilityDescriptionReplacementsInfo(_magicPowerColor));
            replacements.Merge(bonus, "{0} {1}");
            Show(entry.AbilityId, replacements);
        }

        /// <summary>
        /// The values the ability can roll at this grade, as "[min-max]" where they differ.
        /// </summary>
        public void InitAndUseAbilityInsteadOfEntry(AbilityEntry entry, int grade)
        {
            Show(entry.AbilityId, BuildRange(entry.AbilityId, grade));
        }

        /// <summary>
        /// The range at this grade followed by the range at the next one.
        /// </summary>
        public void InitForUpgrade(AbilityEntry entry, int grade)
        {
            AbilityDescriptionReplacementsInfo replacements = BuildRange(entry.AbilityId, grade);
            replacements.Merge(BuildRange(entry.AbilityId, grade + 1), "{0} > {1}");
            Show(entry.AbilityId, replacements);
        }

        private AbilityDescriptionReplacementsInfo Build(AbilityEntry entry)
        {
            return new AbilityDescriptionReplacementsInfoBuilder(entry).Build(new AbilityDescriptionReplacementsInfo(_valueColor));
        }

        private AbilityDescriptionReplacementsInfo BuildRange(int abilityId, int grade)
        {
            Ability ability = DataHelper.AbilityData.GetAbilityById(abilityId);
            AbilityDescriptionReplacementsInfo min = Build(OfflineDataGenerator.GenerateAbilityEntry(ability, grade, GeneratorStrategy.Min));
            min.Merge(Build(OfflineDataGenerator.GenerateAbilityEntry(ability, grade, GeneratorStrategy.Max)));
            return min;
        }

        private void Show(int abilityId, AbilityDescriptionReplacementsInfo replacements)
        {
            gameObject.SetActive(true);
            Ability ability = DataHelper.AbilityData.GetAbilityById(abilityId);
            _description.text = ability == null ? string.Empty : replacements.Replace(Localization.Get(ability.Description));
        }
    }
}
