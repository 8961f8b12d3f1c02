using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.Chat
{
    /// <summary>
    /// Who wrote a chat entry: a player, the server, or nobody.
    /// </summary>
    public interface IChatMessageAuthor
    {
        bool IsCharacter();

        string GetName();

        bool IsIgnored();

        IClanData GetClanInfo();

        Character GetCharacter();

        bool IsSessionOwner();
    }
}
