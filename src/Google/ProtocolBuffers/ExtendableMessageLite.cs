using System.Collections.Generic;
using System.Text;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// A message that carries extensions: message-typed fields under numbers declared elsewhere,
	/// kept in field-number order. They are read through the registry when parsing, set with
	/// SetExtension and written after the message's own fields.
	/// </summary>
	public abstract class ExtendableMessageLite<TMessage> : GeneratedMessageLite<TMessage>
	{
		private readonly SortedDictionary<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> extensions =
			new SortedDictionary<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>>();

		/// <summary>
		/// The extension's value, or its default (null for a message) when this message does not
		/// carry it.
		/// </summary>
		public TExtension GetExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension)
		{
			KeyValuePair<IGeneratedExtensionLite, IMessageLite> entry;
			if (extensions.TryGetValue(extension.Number, out entry))
			{
				return (TExtension) entry.Value;
			}
			return extension.DefaultValue;
		}

		public void SetExtension<TExtension>(GeneratedExtensionLite<TMessage, TExtension> extension, TExtension value)
		{
			extensions[extension.Number] = new KeyValuePair<IGeneratedExtensionLite, IMessageLite>(extension, (IMessageLite) value);
		}

		/// <summary>
		/// Reads a field registered as an extension of this message type; skips any other.
		/// </summary>
		protected override bool ParseUnknownField(ICodedInputStream input, ExtensionRegistry extensionRegistry, uint tag)
		{
			int fieldNumber = WireFormat.GetTagFieldNumber(tag);
			IGeneratedExtensionLite extension = extensionRegistry == null ? null : extensionRegistry.FindByNumber(typeof(TMessage), fieldNumber);
			if (extension == null || WireFormat.GetTagWireType(tag) != WireFormat.WireType.LengthDelimited)
			{
				return input.SkipField();
			}
			IMessageLite value = input.ReadMessage(extension.MessageDefaultInstance, extensionRegistry);
			extensions[fieldNumber] = new KeyValuePair<IGeneratedExtensionLite, IMessageLite>(extension, value);
			return true;
		}

		protected int ExtensionsSerializedSize
		{
			get
			{
				int size = 0;
				foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensions)
				{
					size += CodedOutputStream.ComputeMessageSize(entry.Key, entry.Value.Value);
				}
				return size;
			}
		}

		protected ExtensionWriter CreateExtensionWriter(ExtendableMessageLite<TMessage> message)
		{
			return new ExtensionWriter(message);
		}

		/// <summary>
		/// Equal when both carry the same extension numbers with equal values.
		/// </summary>
		public override bool Equals(object obj)
		{
			ExtendableMessageLite<TMessage> other = obj as ExtendableMessageLite<TMessage>;
			if (other == null || extensions.Count != other.extensions.Count)
			{
				return false;
			}
			foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensions)
			{
				KeyValuePair<IGeneratedExtensionLite, IMessageLite> otherEntry;
				if (!other.extensions.TryGetValue(entry.Key, out otherEntry) || !Equals(entry.Value.Value, otherEntry.Value))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Prints each extension under its full name in brackets.
		/// </summary>
		public override void PrintTo(StringBuilder writer)
		{
			foreach (KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>> entry in extensions)
			{
				PrintField("[" + entry.Value.Key.FullName + "]", true, entry.Value.Value, writer);
			}
		}

		/// <summary>
		/// Writes the message's extensions in field-number order, those below a given number at a
		/// time, so they can be placed between the message's own fields.
		/// </summary>
		public sealed class ExtensionWriter
		{
			private readonly IEnumerator<KeyValuePair<int, KeyValuePair<IGeneratedExtensionLite, IMessageLite>>> iterator;
			private bool hasNext;

			internal ExtensionWriter(ExtendableMessageLite<TMessage> message)
			{
				iterator = message.extensions.GetEnumerator();
				hasNext = iterator.MoveNext();
			}

			public void WriteUntil(int end, ICodedOutputStream output)
			{
				while (hasNext && iterator.Current.Key < end)
				{
					output.WriteMessage(iterator.Current.Key, iterator.Current.Value.Value);
					hasNext = iterator.MoveNext();
				}
			}
		}
	}
}
