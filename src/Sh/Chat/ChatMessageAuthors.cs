/*
 * Implements the chat author kinds: a player, the server, and no author at all. The player and
 * system authors read their data from an extension of the server's author message, which
 * GetExtension fetches and the base class exposes as Extension. The empty author is a shared
 * instance that answers with empty or null values and is never ignored or the session owner.
 */
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.Chat
{
    /// <summary>
    /// A player who wrote a chat message; ignored when the local black list holds them.
    /// </summary>
    public class PlayerChatMessageAuthor : BaseChatMessageAuthor<PlayerChatMsgAuthor, PlayerChatMessageAuthor>
    {
        protected override PlayerChatMsgAuthor GetExtension(ChatMsgAuthor author)
        {
            return author.GetExtension(PlayerChatMsgAuthor.Ext);
        }

        public override string GetName()
        {
            return GetCharacter().Name;
        }

        public override bool IsIgnored()
        {
            // Checked against the session's chat black list by character id on each call, so it
            // follows the list's current contents.
            return Main.Instance.Session.Chat.BlackList.Contains(GetCharacter().Id);
        }

        public override IClanData GetClanInfo()
        {
            // Clan data is wrapped only when the server sent clan info; otherwise the author has
            // none.
            return Extension.Character.HasClanInfo ? new ClanData(Extension.Character.ClanInfo) : null;
        }

        public override Character GetCharacter()
        {
            return Extension.Character.Character;
        }

        public override bool IsSessionOwner()
        {
            // Compares the character id with the game's id; the chats use this to keep the
            // player's own messages out of the unread count.
            return GetCharacter().Id == Game.Id;
        }
    }

    /// <summary>
    /// The server as a chat author, under the name it sends.
    /// </summary>
    public class SystemChatMessageAuthor : BaseChatMessageAuthor<SystemChatMsgAuthor, SystemChatMessageAuthor>
    {
        protected override SystemChatMsgAuthor GetExtension(ChatMsgAuthor author)
        {
            return author.GetExtension(SystemChatMsgAuthor.Ext);
        }

        public override string GetName()
        {
            // With no system extension the name is empty; otherwise the sent name is used as a
            // localization key.
            return Extension == null ? string.Empty : Localization.Get(Extension.Name);
        }

        public override bool IsIgnored()
        {
            return false;
        }

        public override IClanData GetClanInfo()
        {
            return null;
        }

        public override Character GetCharacter()
        {
            return null;
        }

        public override bool IsSessionOwner()
        {
            return false;
        }
    }

    /// <summary>
    /// No author: welcome and warning entries, and author types this client does not know.
    /// </summary>
    public class EmptyChatMessageAuthor : IChatMessageAuthor
    {
        public static readonly EmptyChatMessageAuthor Instance = new EmptyChatMessageAuthor();

        public bool IsCharacter()
        {
            return false;
        }

        public string GetName()
        {
            return string.Empty;
        }

        public bool IsIgnored()
        {
            return false;
        }

        public IClanData GetClanInfo()
        {
            return null;
        }

        public Character GetCharacter()
        {
            return null;
        }

        public bool IsSessionOwner()
        {
            return false;
        }
    }
}
