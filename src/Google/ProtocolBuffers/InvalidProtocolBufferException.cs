/*
 * Builds the parse errors raised while reading protocol messages. Each static factory returns a
 * new exception with a fixed message, and the private constructor leaves the factories as the only
 * way to make one. As an IOException, it is caught by handlers for I/O failures.
 */
using System.IO;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Thrown when the bytes being parsed are not a valid protocol message.
	/// </summary>
	public sealed class InvalidProtocolBufferException : IOException
	{
		private InvalidProtocolBufferException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Returned rather than thrown: the caller throws it, so the stack trace starts at the
		/// failing read.
		/// </summary>
		internal static InvalidProtocolBufferException TruncatedMessage()
		{
			return new InvalidProtocolBufferException(
				"While parsing a protocol message, the input ended unexpectedly in the middle of a field. " +
				"This could mean either that the input has been truncated or that an embedded message misreported its own length.");
		}

		internal static InvalidProtocolBufferException NegativeSize()
		{
			return new InvalidProtocolBufferException("CodedInputStream encountered an embedded string or message which claimed to have negative size.");
		}

		internal static InvalidProtocolBufferException MalformedVarint()
		{
			return new InvalidProtocolBufferException("CodedInputStream encountered a malformed varint.");
		}

		/// <summary>
		/// The only factory reachable outside this assembly; the others are internal.
		/// </summary>
		public static InvalidProtocolBufferException InvalidTag()
		{
			return new InvalidProtocolBufferException("Protocol message contained an invalid tag (zero).");
		}

		internal static InvalidProtocolBufferException InvalidEndTag()
		{
			return new InvalidProtocolBufferException("Protocol message end-group tag did not match expected tag.");
		}

		internal static InvalidProtocolBufferException InvalidWireType()
		{
			return new InvalidProtocolBufferException("Protocol message tag had invalid wire type.");
		}
	}
}
