/*
 * Encodes fields directly into a fixed array: each Write method emits a tag built from the field
 * number and wire type, then the value. The array never grows, so the caller sizes it with the
 * Compute*Size methods, which follow the same rules as the writes (ten bytes for a negative int32,
 * nothing for a null string or message), and afterwards checks the result with CheckNoSpaceLeft.
 * Repeated fields are written with one tag per element and are never packed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Writes protocol buffer wire format into a byte array sized beforehand from the message's
	/// SerializedSize. The static Compute*Size helpers give the encoded size of each field.
	/// </summary>
	public sealed class CodedOutputStream : ICodedOutputStream
	{
		private readonly byte[] buffer;
		/// <summary>
		/// Index of the next byte to write; it equals buffer.Length only when the array is full.
		/// </summary>
		private int position;

		private CodedOutputStream(byte[] buffer)
		{
			this.buffer = buffer;
		}

		internal static CodedOutputStream CreateInstance(byte[] flatArray)
		{
			return new CodedOutputStream(flatArray);
		}

		/// <summary>
		/// Throws unless exactly the whole array was written, which means a size computed for the
		/// message did not match what it wrote.
		/// </summary>
		internal void CheckNoSpaceLeft()
		{
			if (position != buffer.Length)
			{
				throw new InvalidOperationException("Did not write as much data as expected.");
			}
		}

		#region Writing fields

		public void WriteInt32(int fieldNumber, int value)
		{
			WriteTag(fieldNumber, WireFormat.WireType.Varint);
			WriteInt32NoTag(value);
		}

		public void WriteInt64(int fieldNumber, long value)
		{
			WriteTag(fieldNumber, WireFormat.WireType.Varint);
			WriteRawVarint64((ulong) value);
		}

		public void WriteFloat(int fieldNumber, float value)
		{
			WriteTag(fieldNumber, WireFormat.WireType.Fixed32);
			WriteRawLittleEndian32((uint) BitConverter.SingleToInt32Bits(value));
		}

		public void WriteBool(int fieldNumber, bool value)
		{
			WriteTag(fieldNumber, WireFormat.WireType.Varint);
			// A bool is a one-byte varint, 0 or 1, which matches ComputeBoolSize.
			WriteRawByte(value ? (byte) 1 : (byte) 0);
		}

		/// <summary>
		/// A null string is left out, the same as an absent field.
		/// </summary>
		public void WriteString(int fieldNumber, string value)
		{
			if (value == null)
			{
				return;
			}
			WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
			WriteStringNoTag(value);
		}

		public void WriteEnum(int fieldNumber, int value, object rawValue)
		{
			WriteTag(fieldNumber, WireFormat.WireType.Varint);
			WriteInt32NoTag(value);
		}

		/// <summary>
		/// A null message is left out, the same as an absent field.
		/// </summary>
		public void WriteMessage(int fieldNumber, IMessageLite value)
		{
			if (value == null)
			{
				return;
			}
			WriteTag(fieldNumber, WireFormat.WireType.LengthDelimited);
			// The body length comes from SerializedSize before the body is written, so a size that
			// disagrees with what WriteTo writes leaves the array over- or under-filled.
			WriteRawVarint32((uint) value.SerializedSize);
			value.WriteTo(this);
		}

		public void WriteMessageArray<T>(int fieldNumber, IEnumerable<T> list) where T : IMessageLite
		{
			foreach (T value in list)
			{
				WriteMessage(fieldNumber, value);
			}
		}

		public void WriteInt32Array(int fieldNumber, IEnumerable<int> list)
		{
			// Each element gets its own tag, and the reader's ContinueArray collects such runs.
			foreach (int value in list)
			{
				WriteInt32(fieldNumber, value);
			}
		}

		public void WriteFloatArray(int fieldNumber, IEnumerable<float> list)
		{
			foreach (float value in list)
			{
				WriteFloat(fieldNumber, value);
			}
		}

		public void WriteEnumArray<T>(int fieldNumber, IEnumerable<T> list) where T : struct, Enum
		{
			foreach (T value in list)
			{
				WriteEnum(fieldNumber, Convert.ToInt32(value), value);
			}
		}

		public void WriteStringArray(int fieldNumber, IEnumerable<string> list)
		{
			foreach (string value in list)
			{
				// WriteString drops null entries, so fewer strings can be written than the list
				// holds.
				WriteString(fieldNumber, value);
			}
		}

		#endregion

		#region Raw writing

		private void WriteTag(int fieldNumber, WireFormat.WireType type)
		{
			WriteRawVarint32(WireFormat.MakeTag(fieldNumber, type));
		}

		/// <summary>
		/// Negative values are sign-extended to ten bytes.
		/// </summary>
		private void WriteInt32NoTag(int value)
		{
			// -1 becomes 0xFFFFFFFFFFFFFFFF, which takes ten varint bytes; non-negative values
			// keep the short form.
			if (value >= 0)
			{
				WriteRawVarint32((uint) value);
			}
			else
			{
				WriteRawVarint64((ulong) value);
			}
		}

		private void WriteStringNoTag(string value)
		{
			// The prefix counts UTF-8 bytes, not characters: é is one char but two bytes.
			int length = Encoding.UTF8.GetByteCount(value);
			WriteRawVarint32((uint) length);
			// The space check covers the whole string at once, before GetBytes writes into the
			// array.
			if (position + length > buffer.Length)
			{
				throw new InvalidOperationException("CodedOutputStream was writing to a flat byte array and ran out of space.");
			}
			Encoding.UTF8.GetBytes(value, 0, value.Length, buffer, position);
			position += length;
		}

		private void WriteRawByte(byte value)
		{
			if (position == buffer.Length)
			{
				throw new InvalidOperationException("CodedOutputStream was writing to a flat byte array and ran out of space.");
			}
			buffer[position++] = value;
		}

		private void WriteRawVarint32(uint value)
		{
			WriteRawVarint64(value);
		}

		private void WriteRawVarint64(ulong value)
		{
			// Seven bits go into each byte, low group first, with the high bit set on all but the
			// last: 300 gives 0xAC, then 0x02.
			while (value > 0x7F)
			{
				WriteRawByte((byte) ((value & 0x7F) | 0x80));
				value >>= 7;
			}
			WriteRawByte((byte) value);
		}

		private void WriteRawLittleEndian32(uint value)
		{
			WriteRawByte((byte) value);
			WriteRawByte((byte) (value >> 8));
			WriteRawByte((byte) (value >> 16));
			WriteRawByte((byte) (value >> 24));
		}

		#endregion

		#region Size computation

		public static int ComputeInt32Size(int fieldNumber, int value)
		{
			return ComputeTagSize(fieldNumber) + ComputeInt32SizeNoTag(value);
		}

		public static int ComputeInt64Size(int fieldNumber, long value)
		{
			return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((ulong) value);
		}

		public static int ComputeFloatSize(int fieldNumber, float value)
		{
			return ComputeTagSize(fieldNumber) + 4;
		}

		public static int ComputeBoolSize(int fieldNumber, bool value)
		{
			return ComputeTagSize(fieldNumber) + 1;
		}

		public static int ComputeStringSize(int fieldNumber, string value)
		{
			// A null string writes nothing, so it takes no space, the same as in WriteString.
			return value == null ? 0 : ComputeTagSize(fieldNumber) + ComputeStringSizeNoTag(value);
		}

		public static int ComputeEnumSize(int fieldNumber, int value)
		{
			return ComputeTagSize(fieldNumber) + ComputeEnumSizeNoTag(value);
		}

		public static int ComputeMessageSize(int fieldNumber, IMessageLite value)
		{
			if (value == null)
			{
				return 0;
			}
			int size = value.SerializedSize;
			// The size is the tag, the length varint and the body: field 1 with a 5-byte body
			// takes 1 + 1 + 5 = 7 bytes.
			return ComputeTagSize(fieldNumber) + ComputeRawVarint64Size((uint) size) + size;
		}

		public static int ComputeInt32SizeNoTag(int value)
		{
			// The 10 matches WriteInt32NoTag, which sign-extends negative values to 64 bits.
			return value >= 0 ? ComputeRawVarint64Size((uint) value) : 10;
		}

		public static int ComputeEnumSizeNoTag(int value)
		{
			return ComputeInt32SizeNoTag(value);
		}

		public static int ComputeStringSizeNoTag(string value)
		{
			int length = Encoding.UTF8.GetByteCount(value);
			return ComputeRawVarint64Size((uint) length) + length;
		}

		private static int ComputeTagSize(int fieldNumber)
		{
			// The wire type fills only the three low bits below the field number, so Varint gives
			// the same size as any other type; fields 1 to 15 take one byte, 16 to 2047 take two.
			return ComputeRawVarint64Size(WireFormat.MakeTag(fieldNumber, WireFormat.WireType.Varint));
		}

		private static int ComputeRawVarint64Size(ulong value)
		{
			// Zero still takes one byte.
			int size = 1;
			while (value > 0x7F)
			{
				value >>= 7;
				size++;
			}
			return size;
		}

		#endregion
	}
}
