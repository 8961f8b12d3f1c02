/*
 * Builds the bottom block of a lottery prize dialog. Decorate creates the view from the GUI
 * factory, hands it the dialog and the reward context, and mounts it as the dialog's custom
 * content. Pressing the button applies the prize when the context has an applier, then hides the
 * dialog.
 */
using Sh.Rewards;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Lottery
{
    /// <summary>
    /// Bottom block of a lottery prize's info dialog: its button applies the prize through the
    /// context's applier and closes the dialog.
    /// </summary>
    public class LotteryPrizeApplyContent : MonoBehaviour
    {
        [SerializeField] private Button _applyButton;

        private IDialogWithBottomContent _dialog;
        private ShowRewardDialogContext _context;

        /// <summary>
        /// Private, so only Decorate wires it; each call adds one more click listener.
        /// </summary>
        private void Init(IDialogWithBottomContent dialog, ShowRewardDialogContext context)
        {
            _dialog = dialog;
            _context = context;
            _applyButton.onClick.AddListener(OnApplyClick);
        }

        private void OnApplyClick()
        {
            if (_context.PrizeApplier != null)
            {
                _context.PrizeApplier.ApplyPrize(_context.LotteryPrize, _context.LotteryReward);
            }

            _dialog.Hide(false);
        }

        public static void Decorate(IDialogWithBottomContent dialog, ShowRewardDialogContext context)
        {
            var content = Main.Instance.GuiFactory.CreateGui<LotteryPrizeApplyContent>();
            content.Init(dialog, context);
            dialog.SetCustomContent(content.transform);
        }
    }
}
