using System.Text;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// A protocol message: it parses a new instance of its own type, writes itself and reports its
	/// encoded size.
	/// </summary>
	public interface IMessageLite
	{
		IMessageLite Create(ICodedInputStream input, ExtensionRegistry extensionRegistry);

		void WriteTo(ICodedOutputStream output);

		int SerializedSize { get; }

		void PrintTo(StringBuilder writer);
	}
}
