/*
 * Fills one tooltip row for a gemstone slot with the stat's icon, localized name and value, all
 * read from a candidate item built from the slot's gemstone with the argument 1.
 */
using Sh.Settings;
using Sh.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class GemstoneEquipmentTooltipContent : MonoBehaviour
    {
        [SerializeField] private Image _statIcon;
        [SerializeField] private Text _statName;
        [SerializeField] private Text _statValue;

        public void Init(EquipmentGemstoneSlot slot)
        {
            var statSlot = StoredItemFactory.CreateGemstoneCandidate(slot.Gemstone, 1);

            // The value is always shown with a leading plus sign, for example "+25".
            _statValue.text = $"+{StringUtils.FormatInt(statSlot.GetStatParametrValue())}";
            _statName.text = $"{Localization.Get(statSlot.GetStatName())}:";
            _statIcon.sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(statSlot.GetStatIcon());
        }
    }
}
