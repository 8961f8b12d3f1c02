/*
 * Gives screens one chat's state and actions: whether it can be used, its stored messages,
 * separate send cooldowns for replays and simple messages, and its unread count, plus one send
 * method per message kind, each returning whether the send went through.
 */
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Chat
{
    /// <summary>
    /// One chat (global, clan, tourney or clan war) as screens use it.
    /// </summary>
    public interface IChatController
    {
        ChatType GetChatType();

        bool IsAvailable();

        ChatMessagesContainer GetMessages();

        ICooldownProvider GetReplayCooldown();

        ICooldownProvider GetSimpleMessageCooldown();

        IChatNewMessagesProvider GetNewMessages();

        void Subscribe();

        void CheckState();

        bool TrySendSimpleMessage(string text);

        /// <summary>
        /// The copied location changes travel with the replay and come back through
        /// ReplayChatMessage.GetCopiedLocationChanges.
        /// </summary>
        bool TrySendReplayMessage(long replayId, string text, CopiedLocationChanges copiedLocationChanges);

        bool TrySendEquipmentMessage(EquipmentEntry equipment, string text);

        bool TrySendEquipmentViewMessage(int equipmentViewId, string text);

        bool TrySendRuneMessage(int runeId, string text);

        bool TrySendResourceMessage(ResourceType resource, int count, string text);

        bool TrySendGemstoneMessage(GemstoneEntry gemstone, string text);

        bool TrySendCraftPieceMessage(CraftPiece craftPiece, int count, string text);
    }
}
