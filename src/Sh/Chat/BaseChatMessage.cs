/*
 * Generic base for chat messages. Init stores the server message, lets a subclass pull its typed
 * extension from the body, and builds the author through ChatFactory. After that, the getters read
 * from the stored data.
 */
using Google.ProtocolBuffers;
using Sh.ServerInteraction;
using Sh.UnityUI;

namespace Sh.Chat {
    public abstract class BaseChatMessage<TProtoMessage, TChatMessage, TChatMessageView> : IChatMessage
        where TProtoMessage : IMessageLite
        where TChatMessage : class, IChatMessage
        where TChatMessageView : ChatCarouselItemContent<TChatMessage> {

        // fields
        private IChatMessageAuthor _author;
        private ChatMsg _message;

        // members
        protected TProtoMessage Extension { get; private set; }

        protected abstract TProtoMessage GetExtension(ChatMsgBody message);
        public abstract CharacterTooltipContext CreateTooltipContext();

        /// <summary>
        /// Must run before any getter, because the stored message and author are null until then.
        /// </summary>
        public void Init(ChatMsg data) {
            _message = data;
            Extension = GetExtension(data.Body);
            _author = ChatFactory.CreateAuthor(data);
        }

        public bool ShouldBeIgnored() {
            return GetAuthor().IsIgnored();
        }

        /// <summary>
        /// Returns the view type parameter, which tells the UI which carousel content type displays
        /// this message.
        /// </summary>
        public System.Type GetViewType() {
            return typeof(TChatMessageView);
        }

        public long GetId() {
            return _message.MsgId;
        }

        public int GetTime() {
            return _message.SendTime;
        }

        public virtual int GetSortTime() {
            return _message.SendTime;
        }

        public IChatMessageAuthor GetAuthor() {
            return _author;
        }
    }
}
