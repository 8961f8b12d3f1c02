/*
 * Builds a shared-battle entry on top of the author-and-text base. The battle's availability
 * switches between two states: the watch button with both side panels, or the not-available
 * marker. Taps request the replay by its id, or open a character tooltip anchored at the
 * attacker's or defender's button.
 */
using Sh.Battle;
using UnityEngine;

namespace Sh.UnityUI {

    /// <summary>
    /// A shared battle: both sides with their clans, and a button that plays the replay when the
    /// battle is still available.
    /// </summary>
    public class ChatCarouselItemContentReplayMessage : ChatCarouselItemContentWithText<IReplayChatMessage> {
        [SerializeField]
        ChatReplayItemCharacterInfo _attacker;

        [SerializeField]
        ChatReplayItemCharacterInfo _defender;

        /// <summary>
        /// Tooltip anchors: the world position of the matching button places the tooltip each click
        /// opens.
        /// </summary>
        [SerializeField]
        RectTransform _attackerButton;

        [SerializeField]
        RectTransform _defenderButton;

        [SerializeField]
        GameObject _watchButton;

        [SerializeField]
        GameObject _notAvailable;

        protected override void RefreshDetails() {
            bool available = ChatMessage.IsAvailable();
            _watchButton.SetActive(available);
            _notAvailable.SetActive(!available);
            _attacker.gameObject.SetActive(available);
            _defender.gameObject.SetActive(available);
            // The side panels are filled only when they are shown, so an unavailable message keeps
            // them hidden with whatever data they held before.
            if (available) {
                _attacker.Init(ChatMessage.GetAttacker());
                _defender.Init(ChatMessage.GetDefender());
            }
        }

        public void OnWatchClicked() {
            BattleCommands.SendGetReplayWithDefaultErrorMessage(ChatMessage.GetReplayId());
        }

        public void OnAttackerClicked() {
            ShowCharacterTooltip(ChatMessage.CreateAttackerTooltipContext(), _attackerButton);
        }

        public void OnDefenderClicked() {
            ShowCharacterTooltip(ChatMessage.CreateDefenderTooltipContext(), _defenderButton);
        }
    }
}
