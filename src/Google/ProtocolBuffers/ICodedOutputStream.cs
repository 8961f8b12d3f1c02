using System;
using System.Collections.Generic;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Writes the fields of protocol messages, each with its tag. Repeated fields are written one
	/// tag per value (not packed).
	/// </summary>
	public interface ICodedOutputStream
	{
		void WriteInt32(int fieldNumber, int value);

		void WriteInt64(int fieldNumber, long value);

		void WriteFloat(int fieldNumber, float value);

		void WriteBool(int fieldNumber, bool value);

		void WriteString(int fieldNumber, string value);

		void WriteEnum(int fieldNumber, int value, object rawValue);

		void WriteMessage(int fieldNumber, IMessageLite value);

		void WriteMessageArray<T>(int fieldNumber, IEnumerable<T> list) where T : IMessageLite;

		void WriteInt32Array(int fieldNumber, IEnumerable<int> list);

		void WriteFloatArray(int fieldNumber, IEnumerable<float> list);

		void WriteEnumArray<T>(int fieldNumber, IEnumerable<T> list) where T : struct, Enum;

		void WriteStringArray(int fieldNumber, IEnumerable<string> list);
	}
}
