namespace Google.ProtocolBuffers.Descriptors
{
	/// <summary>
	/// Declared type of an extension field. Every extension of this protocol is a message.
	/// </summary>
	public enum FieldType
	{
		Message = 11
	}
}
