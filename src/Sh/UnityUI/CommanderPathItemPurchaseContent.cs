/*
 * Builds and attaches the purchase block of a commander path node's dialog. Decorate creates the
 * view and Init fills it from the node; then the view becomes the dialog's custom bottom content.
 * A click asks the node's commander path to unlock the prize by the node's id, and passes a
 * callback that closes the dialog.
 */
using System.Linq;
using Sh.CommanderPath;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Bottom block of a commander path reward's info dialog: the node's price and the button that
    /// unlocks it. A node not yet open for purchase shows why instead; an unlocked node closes the
    /// dialog.
    /// </summary>
    public class CommanderPathItemPurchaseContent : MonoBehaviour
    {
        [SerializeField] private PriceView _price;
        [SerializeField] private Button _purchaseButton;
        [SerializeField] private Text _notAvailableLabel;

        private IDialogWithBottomContent _dialog;
        private CommanderPathController.CommanderPathNodeWrapper _node;

        private void Init(IDialogWithBottomContent dialog, CommanderPathController.CommanderPathNodeWrapper node)
        {
            _dialog = dialog;
            _node = node;

            var price = node.GetPrice();
            // Only the first price value is shown. A node with no price, or with an empty value
            // list, hides the price view.
            var priceValue = price != null ? price.ValuesList.FirstOrDefault() : null;
            _price.gameObject.SetActive(priceValue != null);
            if (priceValue != null)
            {
                _price.Init(priceValue.Type, priceValue.Value);
            }

            // A node with a purchase in progress at Init time shows the label instead of the
            // button.
            bool available = node.IsAvailableForPurchase && !node.IsPurchasing;
            _purchaseButton.gameObject.SetActive(available);
            _notAvailableLabel.gameObject.SetActive(!available);
            // The label text is set even while it is hidden, and it reads as purchased or else as
            // locked.
            _notAvailableLabel.text = Localization.Get(node.IsPurchased ? "LID.CommanderPath.Node.Purchased" : "LID.CommanderPath.Node.Locked");
            _purchaseButton.onClick.AddListener(OnPurchaseClick);
        }

        private void OnPurchaseClick()
        {
            _node.CommanderPath.UnlockPrize(_node.Id, () => _dialog.Hide(false));
        }

        public static void Decorate(IDialogWithBottomContent dialog, CommanderPathController.CommanderPathNodeWrapper node)
        {
            var content = Main.Instance.GuiFactory.CreateGui<CommanderPathItemPurchaseContent>();
            content.Init(dialog, node);
            dialog.SetCustomContent(content.transform);
        }
    }
}
