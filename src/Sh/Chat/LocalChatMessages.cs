using System;
using Sh.UnityUI;

namespace Sh.Chat
{
    /// <summary>
    /// An entry the client adds to a chat itself (welcome, warning): fixed id and time, no author.
    /// </summary>
    public abstract class LocalChatMessage : IChatMessage
    {
        private readonly long _id;
        private readonly int _time;

        protected LocalChatMessage(long id, int time)
        {
            _id = id;
            _time = time;
        }

        public long GetId()
        {
            return _id;
        }

        public int GetTime()
        {
            return _time;
        }

        public int GetSortTime()
        {
            return _time;
        }

        public bool ShouldBeIgnored()
        {
            return false;
        }

        public abstract Type GetViewType();

        public IChatMessageAuthor GetAuthor()
        {
            return EmptyChatMessageAuthor.Instance;
        }
    }

    /// <summary>
    /// The first entry of a chat; null texts mean the view's default welcome texts.
    /// </summary>
    public class WelcomeChatMessage : LocalChatMessage
    {
        public static readonly WelcomeChatMessage Instance = new WelcomeChatMessage(0, 0, null, null);

        private WelcomeChatMessage(long id, int time, string header, string description) : base(id, time)
        {
            Header = header;
            Description = description;
        }

        public static WelcomeChatMessage CreateWelcomeMessage(long id, int time, string header, string description)
        {
            return new WelcomeChatMessage(id, time, header, description);
        }

        public string Header { get; private set; }

        public string Description { get; private set; }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentWelcomeMessage);
        }
    }

    /// <summary>
    /// A notice placed on top of a chat, such as why it cannot be used now.
    /// </summary>
    public class WarningChatMessage : LocalChatMessage, ISimpleChatMessage
    {
        private readonly string _text;

        private WarningChatMessage(long id, int time, string text) : base(id, time)
        {
            _text = text;
        }

        public static WarningChatMessage CreateWarningChatMessage(long id, int time, string text)
        {
            return new WarningChatMessage(id, time, text);
        }

        public string GetText()
        {
            return _text;
        }

        public override Type GetViewType()
        {
            return typeof(ChatCarouselItemContentWarningMessage);
        }
    }
}
