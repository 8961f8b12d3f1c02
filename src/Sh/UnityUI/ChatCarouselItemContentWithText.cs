using Sh.Chat;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// Base of the players' chat entries: the author's name and the text; a tap on the author
    /// opens their character tooltip (not for the player's own entries).
    /// </summary>
    public abstract class ChatCarouselItemContentWithText<TChatMessage> : ChatCarouselItemContent<TChatMessage>
        where TChatMessage : ISimpleChatMessage {

        [SerializeField]
        Text _authorName;

        [SerializeField]
        Text _text;

        [SerializeField]
        RectTransform _authorButton;

        protected override void RefreshContent() {
            var author = ChatMessage.GetAuthor();
            _authorName.text = author.GetName();
            _text.text = ChatMessage.GetText();
            _authorButton.gameObject.SetActive(author.IsCharacter() && !author.IsSessionOwner());
            RefreshDetails();
        }

        /// <summary>
        /// Shows what the entry carries besides the text.
        /// </summary>
        protected virtual void RefreshDetails() {
        }

        public void OnAuthorClicked() {
            var character = ChatMessage.GetAuthor().GetCharacter();
            if (character == null) {
                return;
            }

            ShowCharacterTooltip(CharacterTooltipContext.CreateDefault(character), _authorButton);
        }

        protected void ShowCharacterTooltip(CharacterTooltipContext context, RectTransform at) {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), at.position);
            tooltip.Init(context);
        }
    }
}
