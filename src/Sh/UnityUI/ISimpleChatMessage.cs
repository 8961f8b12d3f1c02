/*
 * Chat message that adds plain text on top of IChatMessage.
 */
using Sh.Chat;

namespace Sh.UnityUI
{
    public interface ISimpleChatMessage : IChatMessage
    {
        string GetText();
    }
}
