// Stand-in for the game's server (not the real product): the protocol buffers wire format that
// the client's messages use, read and written field by field.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Server
{
    /// <summary>
    /// The fields of one message: numbers to raw values (varints as ulong, length-delimited
    /// fields as bytes), repeated fields in order.
    /// </summary>
    public class WireMessage
    {
        private readonly List<KeyValuePair<int, object>> _fields = new List<KeyValuePair<int, object>>();

        public static WireMessage Parse(byte[] data)
        {
            WireMessage message = new WireMessage();
            int position = 0;

            while (position < data.Length)
            {
                ulong tag = ReadVarint(data, ref position);
                int field = (int) (tag >> 3);

                switch ((int) (tag & 7))
                {
                    case 0:
                        message._fields.Add(new KeyValuePair<int, object>(field, ReadVarint(data, ref position)));
                        break;
                    case 1:
                        // A fixed64 field (wire type 1) is skipped and never stored, so no getter
                        // can see it; protobuf keeps such a field as a 64-bit value.
                        position += 8;
                        break;
                    case 2:
                        int length = (int) ReadVarint(data, ref position);
                        byte[] bytes = new byte[length];
                        Array.Copy(data, position, bytes, 0, length);
                        position += length;
                        message._fields.Add(new KeyValuePair<int, object>(field, bytes));
                        break;
                    case 5:
                        // Every fixed32 field is stored as a float, so a fixed32 or sfixed32
                        // integer can only be read through GetFloat, whereas protobuf decodes
                        // these bytes by the field's declared type.
                        message._fields.Add(new KeyValuePair<int, object>(field, BitConverter.ToSingle(data, position)));
                        position += 4;
                        break;
                    default:
                        // Groups (wire types 3 and 4) throw here, while protobuf parsers can still
                        // skip them.
                        throw new InvalidDataException("unsupported wire type in tag " + tag);
                }
            }

            return message;
        }

        public long GetInt(int field, long defaultValue = 0)
        {
            foreach (KeyValuePair<int, object> pair in _fields)
            {
                if (pair.Key == field && pair.Value is ulong)
                {
                    // The first occurrence wins here, whereas protobuf takes the last value when a
                    // singular scalar field appears more than once.
                    return (long) (ulong) pair.Value;
                }
            }

            return defaultValue;
        }

        public float GetFloat(int field, float defaultValue = 0)
        {
            foreach (KeyValuePair<int, object> pair in _fields)
            {
                if (pair.Key == field && pair.Value is float)
                {
                    return (float) pair.Value;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// Every occurrence of a repeated message field, in order.
        /// </summary>
        public List<WireMessage> GetMessages(int field)
        {
            List<WireMessage> result = new List<WireMessage>();
            foreach (KeyValuePair<int, object> pair in _fields)
            {
                if (pair.Key == field && pair.Value is byte[])
                {
                    result.Add(Parse((byte[]) pair.Value));
                }
            }

            return result;
        }

        /// <summary>
        /// Every value of a repeated integer field, packed or not.
        /// </summary>
        public List<long> GetInts(int field)
        {
            List<long> result = new List<long>();
            foreach (KeyValuePair<int, object> pair in _fields)
            {
                if (pair.Key != field)
                {
                    continue;
                }

                if (pair.Value is ulong)
                {
                    result.Add((long) (ulong) pair.Value);
                }
                else if (pair.Value is byte[])
                {
                    byte[] packed = (byte[]) pair.Value;
                    int position = 0;
                    while (position < packed.Length)
                    {
                        result.Add((long) ReadVarint(packed, ref position));
                    }
                }
            }

            return result;
        }

        public string GetString(int field)
        {
            byte[] bytes = GetBytes(field);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public WireMessage GetMessage(int field)
        {
            byte[] bytes = GetBytes(field);
            // Only the first occurrence is parsed, whereas protobuf merges all occurrences of a
            // singular embedded message field.
            return bytes == null ? null : Parse(bytes);
        }

        public byte[] GetBytes(int field)
        {
            foreach (KeyValuePair<int, object> pair in _fields)
            {
                if (pair.Key == field && pair.Value is byte[])
                {
                    return (byte[]) pair.Value;
                }
            }

            return null;
        }

        private static ulong ReadVarint(byte[] data, ref int position)
        {
            ulong result = 0;
            int shift = 0;

            while (true)
            {
                byte b = data[position++];
                result |= (ulong) (b & 0x7F) << shift;
                if ((b & 0x80) == 0)
                {
                    return result;
                }

                shift += 7;
            }
        }
    }

    /// <summary>
    /// Writes the fields of one message in the order given.
    /// </summary>
    public class WireWriter
    {
        private readonly MemoryStream _stream = new MemoryStream();

        public WireWriter Int(int field, long value)
        {
            WriteVarint((ulong) field << 3);
            WriteVarint((ulong) value);
            return this;
        }

        public WireWriter Float(int field, float value)
        {
            WriteVarint((ulong) (field << 3 | 5));
            _stream.Write(BitConverter.GetBytes(value), 0, 4);
            return this;
        }

        public WireWriter Bool(int field, bool value)
        {
            return Int(field, value ? 1 : 0);
        }

        public WireWriter String(int field, string value)
        {
            return Bytes(field, Encoding.UTF8.GetBytes(value));
        }

        public WireWriter Message(int field, WireWriter message)
        {
            return Bytes(field, message.ToArray());
        }

        public WireWriter Bytes(int field, byte[] bytes)
        {
            WriteVarint(((ulong) field << 3) | 2);
            WriteVarint((ulong) bytes.Length);
            _stream.Write(bytes, 0, bytes.Length);
            return this;
        }

        public byte[] ToArray()
        {
            return _stream.ToArray();
        }

        private void WriteVarint(ulong value)
        {
            while (value >= 0x80)
            {
                _stream.WriteByte((byte) (value | 0x80));
                value >>= 7;
            }

            _stream.WriteByte((byte) value);
        }
    }
}
