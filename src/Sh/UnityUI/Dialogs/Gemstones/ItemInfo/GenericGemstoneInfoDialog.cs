/*
 * Fills a gem info dialog with localized header, description and contents texts. When a rarity is
 * given, it also tints the slot background and adds one stat row for each parameter of that
 * rarity.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
    using Sh.Settings;
    using Sh.UnityUI.Dialogs.Gemstones.UpgradeEquipment;
    using Sh.Utils;
    using UnityEngine;
    using UnityEngine.UI;

    public class GenericGemstoneInfoDialog : BaseDialog
    {
        [SerializeField]
        private Text _nameLabel;

        [SerializeField]
        private Image _slotBackground;

        [SerializeField]
        private Text _shortDescriptionLabel;

        [SerializeField]
        private Text _containsLabel;

        [SerializeField]
        private RectTransform _parametersHolder;

        [SerializeField]
        private SimpleStatView _parameterView;

        /// <summary>
        /// With a null rarity only the three texts are set, and the slot colour and rows stay as
        /// they were. Rows are added on every call and never removed, so each call expects a dialog
        /// with an empty holder.
        /// </summary>
        public void Init(Rarity? rarity)
        {
            _nameLabel.text = Localization.Get("LID.GenericGemstone.Header");
            _shortDescriptionLabel.text = Localization.Get("LID.GenericGemstone.Description");
            _containsLabel.text = Localization.Get("LID.GenericGemstone.Contains");

            if (rarity.HasValue)
            {
                _slotBackground.color = RarityColors.GetColor(rarity.Value, SlotColorType.Reward);

                foreach (var parameter in DataHelper.Gemstones.GetAllParameters(rarity.Value))
                {
                    // Each row is a copy of the _parameterView template placed under
                    // _parametersHolder. Its icon name and its name key both come from
                    // DataHelperGemstones for the same parameter.
                    var parameterView = Instantiate(_parameterView, _parametersHolder);
                    var iconName = DataHelperGemstones.GetStatIcon(parameter);
                    var icon = Main.Instance.SpriteStorages.StatIcons.GetSprite(iconName);
                    var name = Localization.Get(DataHelperGemstones.GetStatName(parameter));
                    parameterView.Init(icon, name);
                }
            }
        }
    }
}
