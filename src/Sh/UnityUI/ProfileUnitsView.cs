/*
 * Fills the settlers section from IProfileUnitsData: the average potential as a label, one
 * ParameterSlot per best stat, and one coloured count label per rarity, each instantiated under
 * its container. Nothing is cleared first, so each call to Init adds a further set of children.
 */
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Settlers section: their average potential, the best value of each stat, and how many rare
    /// items of each rarity the player has.
    /// </summary>
    public class ProfileUnitsView : ProfileView<IProfileUnitsData>
    {
        [SerializeField] private Text _potentialLabel;
        [SerializeField] private RectTransform _statsContainer;
        [SerializeField] private ParameterSlot _statPrefab;
        [SerializeField] private RectTransform _equipmentsContainer;
        [SerializeField] private Text _equipmentPrefab;

        protected override IProfileUnitsData GetData(ProfileData data)
        {
            return data.Units;
        }

        protected override void Init()
        {
            // The format "0.#" keeps at most one decimal: 3.46 shows as "3.5" and 4.0 shows as
            // "4".
            _potentialLabel.text = Data.AveragePotential.ToString("0.#");

            foreach (var stat in Data.MaxStats)
            {
                ParameterSlot slot = Instantiate(_statPrefab, _statsContainer, false);
                // The stat description's Name is passed through Localization before it is shown.
                slot.Init(DataHelper.StatData.GetUnitStatIcon(stat.GetStat()),
                    Localization.Get(DataHelper.StatData.GetUnitStatDescription(stat.GetStat()).Name),
                    StringUtils.FormatInt(stat.GetValue()));
            }

            foreach (var equipment in Data.Equipments)
            {
                Text label = Instantiate(_equipmentPrefab, _equipmentsContainer, false);
                label.text = StringUtils.FormatInt(equipment.Count);
                // Only the count is written, so the rarity is told by the label's colour alone.
                label.color = RarityColors.GetColor(equipment.Rarity);
            }
        }
    }
}
