using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A player's entry sharing a rune: its icon and its name in its rarity colour.
    /// </summary>
    public class ChatCarouselItemContentRuneMessage : ChatCarouselItemContentWithText<IRuneChatMessage> {
        [SerializeField]
        Image _icon;

        [SerializeField]
        Text _runeName;

        protected override void RefreshDetails() {
            var rune = ChatMessage.GetRune();
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(rune.Icon);
            _runeName.text = Localization.Get(rune.Name);
            _runeName.color = RarityColors.GetColor(rune.Rarity);
        }
    }
}
