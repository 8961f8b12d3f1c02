/*
 * Decodes a byte array one field at a time. ReadTag yields the next field's tag, and the caller
 * then calls the matching Read method or SkipField, which works from the tag kept in lastTag.
 * PeekNextTag holds a tag in nextTag so repeated fields can see whether their next element
 * follows; any other tag is handed to the following ReadTag. Nested and packed data push a limit
 * that makes IsAtEnd true at the end of their bytes, and pop it afterwards in reverse order. Raw
 * reads go through ReadRawByte or a length check against End, so data that runs short throws a
 * truncated-message error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Google.ProtocolBuffers.Collections;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Reads protocol buffer wire format from a byte array: varints, fixed 32/64-bit values and
	/// length-delimited strings and messages. Embedded messages are read inside a limit set to
	/// their length.
	/// </summary>
	public sealed class CodedInputStream : ICodedInputStream
	{
		private readonly byte[] buffer;
		/// <summary>
		/// Absolute offsets into buffer; bufferSize is one past the last readable byte, which is
		/// offset plus length.
		/// </summary>
		private readonly int bufferSize;
		private int bufferPos;
		/// <summary>
		/// Absolute end offset of the innermost message being read; int.MaxValue means there is no
		/// message limit, so only bufferSize bounds reading.
		/// </summary>
		private int currentLimit = int.MaxValue;
		/// <summary>
		/// The tag ReadTag returned most recently, used by SkipField and CheckLastTagZero; it is 0
		/// once the input has ended.
		/// </summary>
		private uint lastTag;
		/// <summary>
		/// A tag PeekNextTag has already read but not handed out; it means something only while
		/// hasNextTag is true.
		/// </summary>
		private uint nextTag;
		private bool hasNextTag;

		private CodedInputStream(byte[] buffer, int offset, int length)
		{
			this.buffer = buffer;
			bufferPos = offset;
			bufferSize = offset + length;
		}

		public static CodedInputStream CreateInstance(byte[] buf)
		{
			return new CodedInputStream(buf, 0, buf.Length);
		}

		/// <summary>
		/// Offset of the next byte to read.
		/// </summary>
		public long Position
		{
			get { return bufferPos; }
		}

		/// <summary>
		/// Moves to an offset, dropping any peeked tag and message limit.
		/// </summary>
		public void Reset(int offset)
		{
			bufferPos = offset;
			currentLimit = int.MaxValue;
			lastTag = 0;
			hasNextTag = false;
		}

		private int End
		{
			// Whichever ends first, the buffer or the current message: with a buffer of 100 bytes
			// and a limit at 40, reads stop at 40.
			get { return Math.Min(bufferSize, currentLimit); }
		}

		private bool IsAtEnd
		{
			get { return bufferPos >= End; }
		}

		#region Tags

		public bool ReadTag(out uint fieldTag)
		{
			// A peeked tag is handed out without reading bytes, because PeekNextTag has already
			// moved past them.
			if (hasNextTag)
			{
				lastTag = nextTag;
				hasNextTag = false;
				fieldTag = lastTag;
				return true;
			}

			if (IsAtEnd)
			{
				// Clearing lastTag at the end lets CheckLastTagZero tell a clean end of input from
				// a stop on an end-group tag.
				lastTag = 0;
				fieldTag = 0;
				return false;
			}

			lastTag = ReadRawVarint32();
			// Field number 0 is not allowed in the wire format, so a zero tag means corrupt data.
			if (lastTag == 0)
			{
				throw InvalidProtocolBufferException.InvalidTag();
			}
			fieldTag = lastTag;
			return true;
		}

		/// <summary>
		/// Reads the next tag ahead; the following ReadTag returns it. The position moves past the
		/// tag.
		/// </summary>
		public bool PeekNextTag(out uint fieldTag)
		{
			if (hasNextTag)
			{
				fieldTag = nextTag;
				return true;
			}

			// ReadTag overwrites lastTag, so it is restored; otherwise a SkipField after a peek
			// would skip using the peeked field's wire type.
			uint savedLast = lastTag;
			hasNextTag = ReadTag(out nextTag);
			lastTag = savedLast;
			fieldTag = nextTag;
			return hasNextTag;
		}

		public void CheckLastTagZero()
		{
			if (lastTag != 0)
			{
				throw InvalidProtocolBufferException.InvalidEndTag();
			}
		}

		/// <summary>
		/// Consumes the next tag when it repeats the current field's tag.
		/// </summary>
		private bool ContinueArray(uint currentTag)
		{
			uint next;
			if (PeekNextTag(out next) && next == currentTag)
			{
				// The peeked tag becomes the current one; a tag that differs stays peeked for the
				// caller's next ReadTag.
				hasNextTag = false;
				lastTag = next;
				return true;
			}
			return false;
		}

		public bool SkipField()
		{
			uint tag = lastTag;
			switch (WireFormat.GetTagWireType(tag))
			{
				case WireFormat.WireType.Varint:
					ReadRawVarint64();
					return true;
				case WireFormat.WireType.Fixed64:
					SkipRawBytes(8);
					return true;
				case WireFormat.WireType.LengthDelimited:
					SkipRawBytes((int) ReadRawVarint32());
					return true;
				case WireFormat.WireType.StartGroup:
					// Skips fields up to the matching end-group tag, where SkipField returns false
					// and leaves that tag in lastTag; a group on field 3 starts with tag 27 and
					// must end with tag 28.
					SkipMessage();
					if (lastTag != WireFormat.MakeTag(WireFormat.GetTagFieldNumber(tag), WireFormat.WireType.EndGroup))
					{
						throw InvalidProtocolBufferException.InvalidEndTag();
					}
					return true;
				case WireFormat.WireType.EndGroup:
					// Returning false tells SkipMessage that the enclosing group has ended.
					return false;
				case WireFormat.WireType.Fixed32:
					SkipRawBytes(4);
					return true;
				default:
					throw InvalidProtocolBufferException.InvalidWireType();
			}
		}

		private void SkipMessage()
		{
			uint tag;
			while (ReadTag(out tag))
			{
				if (!SkipField())
				{
					return;
				}
			}
		}

		#endregion

		#region Scalar fields

		public bool ReadInt32(out int value)
		{
			value = (int) ReadRawVarint32();
			return true;
		}

		public bool ReadInt64(out long value)
		{
			value = (long) ReadRawVarint64();
			return true;
		}

		public bool ReadFloat(out float value)
		{
			// A float is four little-endian bytes reinterpreted as IEEE single precision.
			value = BitConverter.Int32BitsToSingle((int) ReadRawLittleEndian32());
			return true;
		}

		public bool ReadBool(out bool value)
		{
			value = ReadRawVarint64() != 0;
			return true;
		}

		public bool ReadString(out string value)
		{
			int size = ReadLength();
			// ReadLength has already checked that size bytes remain before End, so decoding stays
			// inside the current message.
			value = Encoding.UTF8.GetString(buffer, bufferPos, size);
			bufferPos += size;
			return true;
		}

		public bool ReadEnum<T>(ref T value) where T : struct, Enum
		{
			T read;
			// An unknown number still consumes its varint; value keeps what the caller passed in,
			// and false is returned.
			if (!TryReadEnum(out read))
			{
				return false;
			}
			value = read;
			return true;
		}

		private bool TryReadEnum<T>(out T value) where T : struct, Enum
		{
			value = (T) Enum.ToObject(typeof(T), (int) ReadRawVarint32());
			return Enum.IsDefined(typeof(T), value);
		}

		#endregion

		#region Messages

		public T ReadMessage<T>(T defaultInstance, ExtensionRegistry extensionRegistry) where T : IMessageLite
		{
			// The length prefix bounds the nested message: pushing it as the limit makes that
			// message's ReadTag stop at its last byte, and popping restores the outer limit.
			int length = (int) ReadRawVarint32();
			int oldLimit = PushLimit(length);
			T message = (T) defaultInstance.Create(this, extensionRegistry);
			PopLimit(oldLimit);
			return message;
		}

		public ReadOnlyCollection<T> ReadMessageArray<T>(uint fieldTag, T defaultInstance, ExtensionRegistry extensionRegistry) where T : IMessageLite
		{
			List<T> list = new List<T>();
			do
			{
				// Each element arrives under its own tag; the caller has already read the first
				// tag, and ContinueArray consumes the later ones.
				list.Add(ReadMessage(defaultInstance, extensionRegistry));
			}
			while (ContinueArray(fieldTag));
			return Lists.AsReadOnly(list);
		}

		#endregion

		#region Repeated scalar fields

		/// <summary>
		/// Reads a run of values of one field, either packed in one length-delimited block or one
		/// tag per value.
		/// </summary>
		private ReadOnlyCollection<T> ReadArray<T>(uint fieldTag, Func<T> readValue)
		{
			List<T> list = new List<T>();
			// A length-delimited tag on a scalar field means packed encoding: length 3 followed by
			// the varints 1, 2, 3 gives three values under one tag.
			if (WireFormat.GetTagWireType(fieldTag) == WireFormat.WireType.LengthDelimited)
			{
				int length = (int) ReadRawVarint32();
				int oldLimit = PushLimit(length);
				while (!IsAtEnd)
				{
					list.Add(readValue());
				}
				PopLimit(oldLimit);
			}
			else
			{
				do
				{
					list.Add(readValue());
				}
				while (ContinueArray(fieldTag));
			}
			return Lists.AsReadOnly(list);
		}

		public ReadOnlyCollection<int> ReadInt32Array(uint fieldTag)
		{
			return ReadArray(fieldTag, () => (int) ReadRawVarint32());
		}

		public ReadOnlyCollection<float> ReadFloatArray(uint fieldTag)
		{
			return ReadArray(fieldTag, () => BitConverter.Int32BitsToSingle((int) ReadRawLittleEndian32()));
		}

		/// <summary>
		/// Numbers that are not values of the enum are left out.
		/// </summary>
		public ReadOnlyCollection<T> ReadEnumArray<T>(uint fieldTag) where T : struct, Enum
		{
			List<T> list = new List<T>();
			// Inside ReadArray an unknown number becomes null after its bytes are consumed, and it
			// is dropped here.
			foreach (T? value in ReadArray(fieldTag, () => { T read; return TryReadEnum(out read) ? (T?) read : null; }))
			{
				if (value.HasValue)
				{
					list.Add(value.Value);
				}
			}
			return Lists.AsReadOnly(list);
		}

		public ReadOnlyCollection<string> ReadStringArray(uint fieldTag)
		{
			List<string> list = new List<string>();
			// ReadStringArray never looks for a packed block; each string comes with its own tag.
			do
			{
				string value;
				ReadString(out value);
				list.Add(value);
			}
			while (ContinueArray(fieldTag));
			return Lists.AsReadOnly(list);
		}

		#endregion

		#region Raw reading

		private int PushLimit(int byteLimit)
		{
			if (byteLimit < 0)
			{
				throw InvalidProtocolBufferException.NegativeSize();
			}
			// At position 10, a 20-byte message gets the limit 30, which may not pass the
			// enclosing limit or the end of the buffer.
			int newLimit = bufferPos + byteLimit;
			int oldLimit = currentLimit;
			if (newLimit > oldLimit || newLimit > bufferSize)
			{
				throw InvalidProtocolBufferException.TruncatedMessage();
			}
			currentLimit = newLimit;
			return oldLimit;
		}

		private void PopLimit(int oldLimit)
		{
			// The caller passes back the value PushLimit returned once the nested read is
			// finished.
			currentLimit = oldLimit;
		}

		private int ReadLength()
		{
			// A varint above int.MaxValue turns negative after the cast and is rejected here.
			int size = (int) ReadRawVarint32();
			if (size < 0)
			{
				throw InvalidProtocolBufferException.NegativeSize();
			}
			if (size > End - bufferPos)
			{
				throw InvalidProtocolBufferException.TruncatedMessage();
			}
			return size;
		}

		private byte ReadRawByte()
		{
			if (IsAtEnd)
			{
				throw InvalidProtocolBufferException.TruncatedMessage();
			}
			return buffer[bufferPos++];
		}

		/// <summary>
		/// Reads a varint of up to ten bytes and keeps its low 32 bits, so negative int32 values
		/// (sent sign-extended to ten bytes) read back.
		/// </summary>
		public uint ReadRawVarint32()
		{
			return (uint) ReadRawVarint64();
		}

		private ulong ReadRawVarint64()
		{
			int shift = 0;
			ulong result = 0;
			// Shifts 0 through 63 allow ten bytes, and an eleventh continuation byte means a
			// malformed varint; the bytes 0xAC 0x02 give 44 + (2 << 7) = 300.
			while (shift < 64)
			{
				byte b = ReadRawByte();
				result |= (ulong) (b & 0x7F) << shift;
				if ((b & 0x80) == 0)
				{
					return result;
				}
				shift += 7;
			}
			throw InvalidProtocolBufferException.MalformedVarint();
		}

		private uint ReadRawLittleEndian32()
		{
			uint b1 = ReadRawByte();
			uint b2 = ReadRawByte();
			uint b3 = ReadRawByte();
			uint b4 = ReadRawByte();
			// The least significant byte comes first: the bytes 01 00 00 00 give 1.
			return b1 | (b2 << 8) | (b3 << 16) | (b4 << 24);
		}

		public void SkipRawBytes(int size)
		{
			if (size < 0)
			{
				throw InvalidProtocolBufferException.NegativeSize();
			}
			if (size > End - bufferPos)
			{
				// On a short skip the position moves to End before the exception, so the next read
				// does not start inside the missing data.
				bufferPos = End;
				throw InvalidProtocolBufferException.TruncatedMessage();
			}
			bufferPos += size;
		}

		#endregion
	}
}
