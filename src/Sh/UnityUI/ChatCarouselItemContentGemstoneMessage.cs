/*
 * Shows a shared gemstone by looking up its static data by the id the message carries, then
 * colours the name and the image by rarity. A tap builds a stored-item candidate of count one from
 * the same message data and opens it in the gemstone info dialog.
 */
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing a gemstone: its name in its rarity colour; a tap opens the
    /// gemstone's info (without sharing it again).
    /// </summary>
    public class ChatCarouselItemContentGemstoneMessage : ChatCarouselItemContentWithText<IGemstoneChatMessage> {
        [SerializeField]
        Text _gemstoneName;

        [SerializeField]
        Image _gemstoneImage;

        protected override void RefreshDetails() {
            var gemstone = DataHelper.Gemstones.GetGemstone(ChatMessage.GetGemstone().GemstoneId);
            // The looked-up name is itself a localization key, so it is localized first and then
            // placed into the header template.
            _gemstoneName.text = Localization.Get("LID.GemStoneInfoDialog.Header", Localization.Get(gemstone.Name));
            _gemstoneName.color = RarityColors.GetColor(gemstone.Rarity);
            _gemstoneImage.color = RarityColors.GetColor(gemstone.Rarity, SlotColorType.Reward);
        }

        public void OnItemClicked() {
            var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            dialog.Init(new GemstoneData(StoredItemFactory.CreateGemstoneCandidate(ChatMessage.GetGemstone(), 1)), ShareToChatDialogButtons.All);
            dialog.ShowOnCenter();
            dialog.DisableShareButton();
        }
    }
}
