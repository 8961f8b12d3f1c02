using System;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Reads the fields of protocol messages. Each Read* call reads the value of the field whose
	/// tag was just read; the *Array calls read the whole run of that repeated field.
	/// </summary>
	public interface ICodedInputStream
	{
		/// <summary>
		/// Reads the next field tag; false at the end of the input or of the enclosing message.
		/// </summary>
		bool ReadTag(out uint fieldTag);

		/// <summary>
		/// Throws unless the message ended at the end of its input rather than on an end-group tag.
		/// </summary>
		void CheckLastTagZero();

		/// <summary>
		/// Skips the value of the field whose tag was just read. False for an end-group tag.
		/// </summary>
		bool SkipField();

		bool ReadInt32(out int value);

		bool ReadInt64(out long value);

		bool ReadFloat(out float value);

		bool ReadBool(out bool value);

		bool ReadString(out string value);

		/// <summary>
		/// False, leaving the value unchanged, when the number read is not one of the enum's values.
		/// </summary>
		bool ReadEnum<T>(ref T value) where T : struct, Enum;

		T ReadMessage<T>(T defaultInstance, ExtensionRegistry extensionRegistry) where T : IMessageLite;

		ReadOnlyCollection<T> ReadMessageArray<T>(uint fieldTag, T defaultInstance, ExtensionRegistry extensionRegistry) where T : IMessageLite;

		ReadOnlyCollection<int> ReadInt32Array(uint fieldTag);

		ReadOnlyCollection<float> ReadFloatArray(uint fieldTag);

		ReadOnlyCollection<T> ReadEnumArray<T>(uint fieldTag) where T : struct, Enum;

		ReadOnlyCollection<string> ReadStringArray(uint fieldTag);
	}
}
