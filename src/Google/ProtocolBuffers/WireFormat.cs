namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Tag layout of the protocol buffer wire format: field number shifted left by three, ORed with
	/// the wire type.
	/// </summary>
	public static class WireFormat
	{
		internal enum WireType : uint
		{
			Varint = 0,
			Fixed64 = 1,
			LengthDelimited = 2,
			StartGroup = 3,
			EndGroup = 4,
			Fixed32 = 5
		}

		private const int TagTypeBits = 3;
		private const uint TagTypeMask = (1 << TagTypeBits) - 1;

		internal static WireType GetTagWireType(uint tag)
		{
			return (WireType) (tag & TagTypeMask);
		}

		internal static int GetTagFieldNumber(uint tag)
		{
			return (int) (tag >> TagTypeBits);
		}

		internal static uint MakeTag(int fieldNumber, WireType wireType)
		{
			return (uint) (fieldNumber << TagTypeBits) | (uint) wireType;
		}

		/// <summary>
		/// True for the tag that closes a group.
		/// </summary>
		public static bool IsEndGroupTag(uint tag)
		{
			return GetTagWireType(tag) == WireType.EndGroup;
		}
	}
}
