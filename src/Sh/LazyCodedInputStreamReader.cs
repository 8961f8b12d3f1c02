/*
 * Indexes a serialized settings blob by top-level field tag so that individual sections can be
 * parsed on demand. The constructor scans the data once and records where the first field of each
 * run of equal tags begins. Every read method moves the single shared stream to such an offset
 * before parsing. ReadMessage and ReadMessageArray parse a whole section, while ReadOffsetsById
 * and ReadMessagesDictionary walk consecutive elements with the same tag and read each element's
 * leading int32 id. CheckTag peeks from wherever the last read left the stream, so its result
 * depends on the call before it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BattleEmulation;
using Google.ProtocolBuffers;
using Google.ProtocolBuffers.Collections;


namespace Sh
{
    public class LazyCodedInputStreamReader
    {
        readonly CodedInputStream _stream;
        /// <summary>
        /// Maps each top-level tag to the stream offset recorded for it in Init. Offsets must fit
        /// in an int.
        /// </summary>
        readonly Dictionary<uint, int> _tagToOffset = new Dictionary<uint, int>();

        public LazyCodedInputStreamReader(byte[] data)
        {
            this._stream = CodedInputStream.CreateInstance(data);
            Init();
        }

        private void Init()
        {
            uint tag;

            // Records the very first field, which the loop below never sees as a following tag.
            if (this._stream.PeekNextTag(out tag)) {
                long offset = this._stream.Position;
                if (offset > Int32.MaxValue) {
                    throw new Exception("offset is tooo big!");
                }

                this._tagToOffset.Add(tag, (int)this._stream.Position);
            }

            while (this._stream.ReadTag(out tag)) {
                // Every top-level field is treated as length-delimited: its length is read and its
                // payload skipped.
                int length = (int)this._stream.ReadRawVarint32();

                this._stream.SkipRawBytes(length);

                uint innerTag;
                bool inner = this._stream.PeekNextTag(out innerTag);

                // A repeated field continues with the same tag, so only the first element's offset
                // is kept. Example: tags A, A, B store A at the first A and B where B starts.
                if (inner && tag == innerTag) {
                    continue;
                }
                if (inner) {
                    long offset = this._stream.Position;
                    if (offset > Int32.MaxValue) {
                        throw new Exception("offset is tooo big!");
                    }
                    // Dictionary.Add throws ArgumentException if a tag reappears after a different
                    // tag.
                    this._tagToOffset.Add(innerTag, (int)offset);
                }
            }
        }

        public TProtoMessage ReadMessage<TProtoMessage>(TProtoMessage defaultInstance, uint tag) where TProtoMessage : class, IMessageLite
        {

            int offset;
            if (!this._tagToOffset.TryGetValue(tag, out offset)) {
                // Null, not the default instance, signals an absent section. EagerMessage relies
                // on this to stay not ready.
                return null;
            }

            this._stream.Reset(offset);

            return this._stream.ReadMessage(defaultInstance, SharedProtoRegistry.instance);
        }

        public ReadOnlyCollection<TProtoMessage> ReadMessageArray<TProtoMessage>(TProtoMessage defaultInstance, uint tag) where TProtoMessage : IMessageLite
        {
            int offset;
            if (!this._tagToOffset.TryGetValue(tag, out offset)) {
                return ReadOnlyCollectionsCache.Get<TProtoMessage>();
            }

            _stream.Reset(offset);
            return _stream.ReadMessageArray(tag, defaultInstance, SharedProtoRegistry.instance);
        }


        public Dictionary<int, int> ReadOffsetsById<TProtoMessage>(TProtoMessage defaultInstance, uint tag)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            int offset;
            if (!this._tagToOffset.TryGetValue(tag, out offset)) {
                PortableLog.Warning(typeof(TProtoMessage).FullName + ": empty collection or wrong tag!");
                return dictionary;
            }

            this._stream.Reset(offset);

            // Each pass records where an element starts and reads its length and id. It then jumps
            // to the position after the length prefix plus the length. The loop ends at the end of
            // the data or at a different tag, and a repeated id keeps the last offset.
            while (true) {
                int currentMessageOffset = (int)this._stream.Position;
                int lengthOfTagAndMessage = (int)this._stream.ReadRawVarint32();
                int lengthOfTag = (int)this._stream.Position;
                uint _tag;
                this._stream.ReadTag(out _tag);
                int id;
                // Each element must begin with an int32 id, or the read throws.
                if (!this._stream.ReadInt32(out id)) {
                    throw new Exception("Oops! Error while read stream");
                }
                dictionary[id] = currentMessageOffset;
                this._stream.Reset(lengthOfTag + lengthOfTagAndMessage);
                if (!this._stream.ReadTag(out _tag) || _tag != tag) {
                    break;
                }
            }

            return dictionary;
        }

        public Dictionary<int, TProtoMessage> ReadMessagesDictionary<TProtoMessage>(TProtoMessage defaultInstance, uint tag)
        where TProtoMessage : class, IMessageLite
        {
            Dictionary<int, TProtoMessage> dictionary = new Dictionary<int, TProtoMessage>();
            int offset;
            if (!this._tagToOffset.TryGetValue(tag, out offset)) {
                PortableLog.Warning(typeof(TProtoMessage).FullName + ": empty collection or wrong tag!");
                return dictionary;
            }

            this._stream.Reset(offset);

            while (true) {
                int currentMessageOffset = (int)this._stream.Position;
                int lengthOfTagAndMessage = (int)this._stream.ReadRawVarint32();
                int lengthOfTag = (int)this._stream.Position;
                uint _tag;
                this._stream.ReadTag(out _tag);
                int id;
                if (!this._stream.ReadInt32(out id)) {
                    throw new Exception("Oops! Error while read stream");
                }

                // Rewinds to the element start so that the full message is parsed, not just the
                // id.
                this._stream.Reset(currentMessageOffset);
                dictionary[id] = this._stream.ReadMessage(defaultInstance, SharedProtoRegistry.instance);
                this._stream.Reset(lengthOfTag + lengthOfTagAndMessage);


                if (!this._stream.ReadTag(out _tag) || _tag != tag) {
                    break;
                }
            }

            return dictionary;
        }

        public bool CheckTag(uint expectedTag)
        {
            uint tag;
            // The peek's success is ignored, so the comparison uses whatever tag the call wrote.
            this._stream.PeekNextTag(out tag);
            return tag == expectedTag;
        }

        /// <summary>
        /// No tag lookup is done here. The offset comes from the caller, for example a value from
        /// ReadOffsetsById.
        /// </summary>
        public TProtoMessage ReadMessageWithOffset<TProtoMessage>(TProtoMessage defaultInstance, int customOffset) where TProtoMessage : IMessageLite
        {
            _stream.Reset(customOffset);
            return this._stream.ReadMessage(defaultInstance, SharedProtoRegistry.instance);
        }
    }
}
