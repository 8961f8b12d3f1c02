using System.Collections.Generic;
using System.Collections.ObjectModel;
using Google.ProtocolBuffers;

namespace Sh
{
    /// <summary>
    /// A part of the game's settings that takes its data from the settings package on each load.
    /// </summary>
    public interface IDataHelperElement
    {
        void SetDataReader(LazyCodedInputStreamReader reader);

        void Clear();
    }

    /// <summary>
    /// One settings message read under its tag.
    /// </summary>
    public interface IMessageWrapper<TProtoMessage> : IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        TProtoMessage GetMessage();

        bool IsReady();
    }

    /// <summary>
    /// A repeated run of settings messages read under its tag, as a list.
    /// </summary>
    public interface IMessagesCollection<TProtoMessage> : IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        ReadOnlyCollection<TProtoMessage> GetCollection();

        bool IsReady();
    }

    /// <summary>
    /// A repeated run of settings messages read under its tag, keyed by the message id.
    /// </summary>
    public interface IMessagesDictionary<TProtoMessage> : IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        ReadOnlyCollection<TProtoMessage> GetValues();

        bool ContainsKey(int id);

        bool TryGetValue(int id, out TProtoMessage result);

        int GetCount();

        void PreloadRange(List<int> ids);

        TProtoMessage GetFirstOrDefault();

        bool IsReady();
    }

    /// <summary>
    /// Creates the readers of the settings package's sections.
    /// </summary>
    public static class MessagesReaderFactory
    {
        public static IMessageWrapper<TProtoMessage> CreateForMessage<TProtoMessage>(TProtoMessage defaultInstance, uint tag)
        where TProtoMessage : class, IMessageLite
        {
            return new EagerMessage<TProtoMessage>(defaultInstance, tag);
        }

        public static IMessagesCollection<TProtoMessage> CreateForRepeated<TProtoMessage>(TProtoMessage defaultInstance, uint tag)
        where TProtoMessage : class, IMessageLite
        {
            return new EagerMessagesCollection<TProtoMessage>(defaultInstance, tag);
        }

        public static IMessagesDictionary<TProtoMessage> CreateForRepeatedWithId<TProtoMessage>(TProtoMessage defaultInstance, uint tag)
        where TProtoMessage : class, IMessageLite
        {
            return new EagerMessagesDictionary<TProtoMessage>(defaultInstance, tag);
        }
    }
}
