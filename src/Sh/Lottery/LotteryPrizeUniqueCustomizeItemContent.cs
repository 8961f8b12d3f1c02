/*
 * Builds the bottom block of a unique castle item prize's dialog. Decorate creates the block from
 * the GUI factory and Init shows the item type's category and makes OK hide the dialog; the dialog
 * then takes the block's transform as its content.
 */
using Sh.Settings;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Lottery
{
    /// <summary>
    /// Bottom of a unique castle item prize's dialog: names the item's category and closes the
    /// dialog on OK.
    /// </summary>
    public class LotteryPrizeUniqueCustomizeItemContent : MonoBehaviour
    {
        [SerializeField] private Text _category;
        [SerializeField] private Button _okButton;

        private IDialogWithBottomContent _dialog;

        private void Init(IDialogWithBottomContent dialog, CustomizeCastleType itemType)
        {
            _dialog = dialog;
            // The key ends with the enum value's name, so each CustomizeCastleType value needs its
            // own localization entry.
            _category.text = Localization.Get("LID.CustomizeCastle.Category." + itemType);
            _okButton.onClick.AddListener(() => _dialog.Hide(false));
        }

        public static void Decorate(IDialogWithBottomContent dialog, CustomizeCastleType itemType, int itemId)
        {
            var content = Main.Instance.GuiFactory.CreateGui<LotteryPrizeUniqueCustomizeItemContent>();
            content.Init(dialog, itemType);
            dialog.SetCustomContent(content.transform);
        }
    }
}
