namespace Sh.Chat
{
    /// <summary>
    /// Decides which stored messages a chat shows.
    /// </summary>
    public interface IChatMessageFilter
    {
        bool CheckEnabled(IChatMessage message);
    }

    /// <summary>
    /// Shows every message.
    /// </summary>
    public class ChatMessageFilterAlwaysTrue : IChatMessageFilter
    {
        public static readonly ChatMessageFilterAlwaysTrue Instance = new ChatMessageFilterAlwaysTrue();

        public bool CheckEnabled(IChatMessage message)
        {
            return true;
        }
    }
}
