/*
 * Turns a clan membership change into one localized line. The text key follows the message's use
 * type, and the target's name fills it. A kick also adds the initiator's name.
 */
using Sh.Clans;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {

    /// <summary>
    /// A change of the clan's members: someone joined, left or was kicked (by whom).
    /// </summary>
    public class ChatCarouselItemContentClanMessageMultiuse : ChatCarouselItemContent<ClanChatMessageMultiUse> {
        [SerializeField]
        Text _text;

        protected override void RefreshContent() {
            // A use type with no case here leaves the label's previous text unchanged.
            switch (ChatMessage.Type) {
                case ClanChatMessageMultiUse.UseType.NewMember:
                    _text.text = Localization.Get("LID.ClanEvent.NewMember", ChatMessage.Target.Name);
                    break;
                case ClanChatMessageMultiUse.UseType.Leave:
                    _text.text = Localization.Get("LID.ClanEvent.Leave", ChatMessage.Target.Name);
                    break;
                case ClanChatMessageMultiUse.UseType.Kick:
                    _text.text = Localization.Get("LID.ClanEvent.Kick", ChatMessage.Target.Name, ChatMessage.Initiator.Name);
                    break;
            }
        }
    }
}
