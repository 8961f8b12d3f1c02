/*
 * Simple chat message that also carries a Rune.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IRuneChatMessage : ISimpleChatMessage
    {
        Rune GetRune();
    }
}
