/*
 * Stores the count only while the clan filter enables clan-war new messages; otherwise it stores 0
 * but still notifies listeners.
 */
namespace Sh.Chat
{
    public class ClanWarChatNewMessagesProvider : ChatNewMessagesProvider.Mutable
    {
        public override void SetNewMessagesCount(int newCount)
        {
            LastKnownMessagesCount = Main.Instance.Session.Chat.GetClanFilter().IsClanWarNewMessagesEnabled() ? newCount : 0;
            DispatchNewMessages();
        }
    }
}
