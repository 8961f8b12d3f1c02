/*
 * Shows the battles part of a profile. GetData picks it out of ProfileData. Init writes the
 * counts, aggression and power as texts, then adds one icon per top spell and per top fighter into
 * their containers.
 */
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Battles section: won attacks and defences, the aggression level, efficiency (kills out of
    /// kills and deaths of the last battles), power, and the most used spells and fighters.
    /// </summary>
    public class ProfileBattlesView : ProfileView<IProfileBattlesData>
    {
        [SerializeField] private Text _attacksLabel;
        [SerializeField] private Text _defencesLabel;
        [SerializeField] private Image _aggressionIcon;
        [SerializeField] private Text _aggressionLabel;
        [SerializeField] private Text _efficiencyLabel;
        [SerializeField] private Text _powerLabel;
        [SerializeField] private RectTransform _spellsContainer;
        [SerializeField] private RectTransform _fightersContainer;
        [SerializeField] private Image _iconPrefab;

        protected override IProfileBattlesData GetData(ProfileData data)
        {
            return data.Battles;
        }

        protected override void Init()
        {
            _attacksLabel.text = StringUtils.FormatInt(Data.SuccessfulPvpAttacksCount);
            _defencesLabel.text = StringUtils.FormatInt(Data.SuccessfulPvpDefencesCount);
            _aggressionIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(Data.AggressionIcon);
            _aggressionLabel.text = Data.AggressionLocalizedName;
            // Shown as plain current/total with no percentage, for example 12/16.
            _efficiencyLabel.text = string.Format("{0}/{1}", Data.CurrentEfficiency, Data.TotalEfficiency);
            _powerLabel.text = StringUtils.FormatInt(Data.Power);

            // Spells come as ids and are looked up. An id with no spell adds no icon, so fewer
            // icons than ids can appear.
            foreach (int spellId in Data.TopSpells)
            {
                var spell = DataHelper.Spells.GetSpell(spellId);
                if (spell != null)
                {
                    AddIcon(_spellsContainer, spell.Icon);
                }
            }

            // Fighters already come as icon names, so each one adds an icon.
            foreach (string fighterIcon in Data.TopFighters)
            {
                AddIcon(_fightersContainer, fighterIcon);
            }
        }

        /// <summary>
        /// Each icon is a new copy of the prefab placed under the container, keeping its local
        /// layout.
        /// </summary>
        private void AddIcon(RectTransform container, string iconName)
        {
            Image icon = Instantiate(_iconPrefab, container, false);
            icon.sprite = Main.Instance.ResourcesManager.Icons.Get(iconName);
        }
    }
}
