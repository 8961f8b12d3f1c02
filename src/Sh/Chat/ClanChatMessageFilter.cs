namespace Sh.Chat
{
    /// <summary>
    /// The clan chat's settings: whether clan war chat messages count as new messages. Saved per
    /// account.
    /// </summary>
    public interface IClanChatMessageFilter : IChatMessageFilter
    {
        bool IsClanWarNewMessagesEnabled();

        void SetClanWarNewMessagesEnabled(bool enabled);
    }

    public class ClanChatMessageFilter : IClanChatMessageFilter
    {
        private const string ClanWarNewMessagesKey = "CLAN_CHAT_CLAN_WAR_NEW_MESSAGES";

        public bool CheckEnabled(IChatMessage message)
        {
            return true;
        }

        public bool IsClanWarNewMessagesEnabled()
        {
            return SharedData.AccountDependent.LoadInt(ClanWarNewMessagesKey, 1) != 0;
        }

        public void SetClanWarNewMessagesEnabled(bool enabled)
        {
            SharedData.AccountDependent.SaveInt(ClanWarNewMessagesKey, enabled ? 1 : 0);
        }
    }
}
