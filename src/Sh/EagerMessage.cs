/*
 * Three settings holders parse their part of a LazyCodedInputStreamReader as soon as SetDataReader
 * is called, each selecting its data by a field tag. One holds a single message, one a repeated
 * list, and one a dictionary keyed by each message's leading int id. Before SetDataReader, or when
 * the reader has no data for the tag, accessors fall back to the default instance or an empty
 * collection. IsReady reports whether data was stored. Parse failures are logged as warnings and
 * rethrown, and Clear does nothing, so loaded data survives it.
 */
using System.Collections.Generic;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;
using BattleEmulation;
using System.Collections.ObjectModel;
using System.Linq;

namespace Sh
{
    public class EagerMessage<TProtoMessage> : IMessageWrapper<TProtoMessage>, IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        private readonly TProtoMessage _defaultInstance;
        private readonly uint _tag;
        private TProtoMessage _element;

        public EagerMessage(TProtoMessage defaultInstance, uint tag)
        {
            _defaultInstance = defaultInstance;
            _tag = tag;
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            try {
                // ReadMessage returns null when the tag is absent, which leaves GetMessage on the
                // default instance and IsReady false.
                _element = reader.ReadMessage(_defaultInstance, _tag);
            } catch (System.Exception ex) {
                PortableLog.Warning("Cannot parse settings: " + ex);
                throw ex;
            }
        }

        public void Clear()
        {
        }

        public TProtoMessage GetMessage()
        {
            return _element ?? _defaultInstance;
        }

        public bool IsReady()
        {
            return _element != null;
        }
    }

    public class EagerMessagesCollection<TProtoMessage> : IMessagesCollection<TProtoMessage>, IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        private readonly TProtoMessage _defaultInstance;
        private readonly uint _tag;
        private ReadOnlyCollection<TProtoMessage> _array;

        public EagerMessagesCollection(TProtoMessage defaultInstance, uint tag)
        {
            _defaultInstance = defaultInstance;
            _tag = tag;
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            try {
                _array = reader.ReadMessageArray(_defaultInstance, _tag);
            } catch (System.Exception ex) {
                PortableLog.Warning("Cannot parse settings: " + ex);
                throw ex;
            }
        }

        public void Clear()
        {
        }

        public ReadOnlyCollection<TProtoMessage> GetCollection()
        {
            // The empty-collection fallback comes from ReadOnlyCollectionsCache.Get.
            return _array ?? ReadOnlyCollectionsCache.Get<TProtoMessage>();
        }

        public bool IsReady()
        {
            return _array != null;
        }
    }

    public class EagerMessagesDictionary<TProtoMessage> : IMessagesDictionary<TProtoMessage>, IDataHelperElement
    where TProtoMessage : class, IMessageLite
    {
        private readonly TProtoMessage _defaultInstance;
        private readonly uint _tag;
        private Dictionary<int, TProtoMessage> _dictionary;
        private ReadOnlyCollection<TProtoMessage> _values;

        public EagerMessagesDictionary(TProtoMessage defaultInstance, uint tag)
        {
            _defaultInstance = defaultInstance;
            _tag = tag;
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            try {
                // An absent tag yields an empty dictionary rather than null, so IsReady becomes
                // true with zero entries.
                _dictionary = reader.ReadMessagesDictionary(_defaultInstance, _tag);
                // Takes a snapshot of the values once at load, so GetValues builds no new
                // collection per call.
                _values = new ReadOnlyCollection<TProtoMessage>(_dictionary.Values.ToList());
            } catch (System.Exception ex) {
                PortableLog.Warning("Cannot parse settings: " + ex);
                throw ex;
            }
        }

        public void Clear()
        {
        }

        public ReadOnlyCollection<TProtoMessage> GetValues()
        {
            return _values ?? ReadOnlyCollectionsCache.Get<TProtoMessage>();
        }

        public bool ContainsKey(int id)
        {
            return _dictionary != null && _dictionary.ContainsKey(id);
        }

        public bool TryGetValue(int id, out TProtoMessage result)
        {
            // If no dictionary is loaded, result stays the default instance. Once one is loaded,
            // Dictionary.TryGetValue sets result to null for a missing id.
            result = _defaultInstance;
            return _dictionary != null && _dictionary.TryGetValue(id, out result);
        }

        public int GetCount()
        {
            return _dictionary == null ? 0 : _dictionary.Count;
        }

        /// <summary>
        /// SetDataReader has already loaded every entry, so there is nothing to preload.
        /// </summary>
        public void PreloadRange(List<int> ids)
        {
            // do nothing
        }

        public TProtoMessage GetFirstOrDefault()
        {
            // With an empty dictionary, FirstOrDefault gives a pair whose Value is null, so the
            // default instance is returned. Which entry counts as first follows the dictionary's
            // enumeration order.
            TProtoMessage result = _dictionary == null ? null : _dictionary.FirstOrDefault().Value;
            return result ?? _defaultInstance;
        }

        public bool IsReady()
        {
            return _dictionary != null;
        }
    }
}
