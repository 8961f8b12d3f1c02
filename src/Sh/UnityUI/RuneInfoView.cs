/*
 * Fills a rune card from a Rune description. Title, icon and battle class come from the rune's
 * group. Rarity sets the tape and the inventory-slot background colour. The restrictions view gets
 * a preview controller built from the rune id alone.
 */
using Sh.Data;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{

    public class RuneInfoView : MonoBehaviour
    {
        [SerializeField] private Text _titleLabel;
        [SerializeField] private Image _icon;
        [SerializeField] private Image _background;

        [SerializeField] private EquipmentRestrictionsView _restrictions;
        [SerializeField] private EquipmentBattleClassView _battleClass;
        [SerializeField] private EquipmentRarityView _rarityTape;

        public void Init(Rune rune)
        {
            var descriptionGroup = rune.GetGroup();
            _titleLabel.text = Localization.Get(descriptionGroup.Name);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(descriptionGroup.Icon);
            _rarityTape.InitForRune(rune.Rarity);
            _background.color = RarityColors.GetColor(rune.Rarity, SlotColorType.Inventory);
            
            _restrictions.Init(new EquipmentRestrictionsRunePreviewController(rune.Id));

            _battleClass.Init(DataHelper.GetBattleClass(rune.GetGroup().BattleClass));
        }
    }
}
