/*
 * Simple chat message that also carries a GemstoneEntry.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface IGemstoneChatMessage : ISimpleChatMessage
    {
        GemstoneEntry GetGemstone();
    }
}
