/*
 * Base for chat message authors. Create builds a subclass instance and calls Init, which keeps the
 * message and the typed author extension. Subclasses read that extension to answer the abstract
 * queries.
 */
using System;
using Google.ProtocolBuffers;
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh.Chat {
    public abstract class BaseChatMessageAuthor<TProtoAuthor, TAuthor>: IChatMessageAuthor
        where TProtoAuthor: IMessageLite
        where TAuthor: BaseChatMessageAuthor<TProtoAuthor, TAuthor>, new() {

        protected ChatMsg Message { get; set; }
        protected TProtoAuthor Extension { get; set; }

        protected abstract TProtoAuthor GetExtension(ChatMsgAuthor author);

        public static TAuthor Create(ChatMsg data) {
            TAuthor result = new TAuthor();
            result.Init(data);

            return result;
        }

        /// <summary>
        /// Overrides should call this base, since Message and Extension stay unset otherwise and
        /// IsCharacter would fail.
        /// </summary>
        public virtual void Init(ChatMsg data) {
	        Message = data;
	        Extension = GetExtension(data.Author);
        }

	    /// <summary>
	    /// True only for the player author type.
	    /// </summary>
	    public bool IsCharacter() {
            return this.Message.Author.Type == ChatMsgAuthor.Types.Type.PLAYER_AUTHOR;
        }

        public abstract string GetName();
        public abstract bool IsIgnored();
        public abstract IClanData GetClanInfo();
        public abstract Character GetCharacter();
        public abstract bool IsSessionOwner();
    }
}
