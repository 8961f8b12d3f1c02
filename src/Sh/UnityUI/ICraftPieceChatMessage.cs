/*
 * Simple chat message that also carries a craft piece and a count.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
    public interface ICraftPieceChatMessage : ISimpleChatMessage
    {
        CraftPiece GetCraftPiece();
        int GetCount();
    }
}
