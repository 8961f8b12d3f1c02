using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.CommanderPath
{
    /// <summary>
    /// Bottom block of a shop good locked for sale by the commander path: it says the good opens
    /// once the whole path is bought, in place of the buy button.
    /// </summary>
    public class CommanderPathShopGoodPurchaseContent : MonoBehaviour
    {
        [SerializeField] private Text _description;

        /// <summary>
        /// Builds the block and hands it to the dialog, which takes over where it sits.
        /// </summary>
        public static void Decorate(IDialogWithBottomContent dialog)
        {
            var content = Main.Instance.GuiFactory.CreateGui<CommanderPathShopGoodPurchaseContent>();
            content._description.text = Localization.Get("LID.CommanderPath.ShopGood.Locked");
            dialog.SetCustomContent(content.transform);
        }
    }
}
