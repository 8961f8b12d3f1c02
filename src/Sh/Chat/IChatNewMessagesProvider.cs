namespace Sh.Chat
{
    public delegate void ChatNewMessagesDelegate(int count);

    /// <summary>
    /// A chat's count of unread messages and its change notification.
    /// </summary>
    public interface IChatNewMessagesProvider
    {
        event ChatNewMessagesDelegate OnNewMessages;

        int GetCount();
    }
}
