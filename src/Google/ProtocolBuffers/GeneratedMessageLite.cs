using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Base of the generated, immutable messages. A message is parsed by its constructor taking a
	/// stream (reached through Create on its default instance) and written by WriteTo.
	/// </summary>
	public abstract class GeneratedMessageLite<TMessage> : IMessageLite
	{
		public abstract IMessageLite Create(ICodedInputStream input, ExtensionRegistry extensionRegistry);

		public abstract TMessage DefaultInstanceForType { get; }

		public abstract void WriteTo(ICodedOutputStream output);

		public abstract int SerializedSize { get; }

		public abstract void PrintTo(StringBuilder writer);

		/// <summary>
		/// Skips a field this message does not know. False when the tag was an end-group tag.
		/// </summary>
		protected virtual bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag)
		{
			return input.SkipField();
		}

		/// <summary>
		/// Messages cannot change once built, so this only returns the message itself.
		/// </summary>
		public TMessage MakeReadOnly()
		{
			return (TMessage) (object) this;
		}

		public byte[] ToByteArray()
		{
			byte[] result = new byte[SerializedSize];
			CodedOutputStream output = CodedOutputStream.CreateInstance(result);
			WriteTo(output);
			output.CheckNoSpaceLeft();
			return result;
		}

		/// <summary>
		/// The message's fields on one line, as PrintTo writes them.
		/// </summary>
		public override string ToString()
		{
			StringBuilder writer = new StringBuilder();
			PrintTo(writer);
			return writer.ToString().TrimEnd();
		}

		protected static void PrintField(string name, bool hasValue, object value, StringBuilder writer)
		{
			if (!hasValue)
			{
				return;
			}

			IMessageLite message = value as IMessageLite;
			if (value is IEnumerable && !(value is string))
			{
				foreach (object item in (IEnumerable) value)
				{
					PrintField(name, true, item, writer);
				}
			}
			else if (message != null)
			{
				writer.Append(name).Append(" { ");
				message.PrintTo(writer);
				writer.Append("} ");
			}
			else if (value is string)
			{
				writer.Append(name).Append(": \"").Append(value).Append("\" ");
			}
			else if (value is bool)
			{
				writer.Append(name).Append(": ").Append((bool) value ? "true" : "false").Append(' ');
			}
			else
			{
				writer.Append(name).Append(": ").Append(value).Append(' ');
			}
		}

		/// <summary>
		/// Prints each value of a repeated field under the field's name.
		/// </summary>
		protected static void PrintField<T>(string name, IList<T> list, StringBuilder writer)
		{
			if (list == null)
			{
				return;
			}
			foreach (T value in list)
			{
				PrintField(name, true, value, writer);
			}
		}
	}
}
