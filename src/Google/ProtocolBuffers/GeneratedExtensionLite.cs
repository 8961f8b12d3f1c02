using System;
using Google.ProtocolBuffers.Descriptors;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// What the registry and the extendable messages need to know of an extension without its
	/// type arguments.
	/// </summary>
	internal interface IGeneratedExtensionLite
	{
		Type ContainingType { get; }

		int Number { get; }

		string FullName { get; }

		IMessageLite MessageDefaultInstance { get; }
	}

	/// <summary>
	/// An extension field of TContainer: a message of type TExtension stored under a field number
	/// that TContainer leaves free for extensions.
	/// </summary>
	public sealed class GeneratedExtensionLite<TContainer, TExtension> : IGeneratedExtensionLite
	{
		private readonly string fullName;
		private readonly TExtension defaultValue;
		private readonly IMessageLite messageDefaultInstance;
		private readonly int number;

		public GeneratedExtensionLite(string fullName, TContainer containingTypeDefaultInstance, TExtension defaultValue,
			IMessageLite messageDefaultInstance, object enumTypeMap, int number, FieldType type)
		{
			this.fullName = fullName;
			this.defaultValue = defaultValue;
			this.messageDefaultInstance = messageDefaultInstance;
			this.number = number;
		}

		public Type ContainingType
		{
			get { return typeof(TContainer); }
		}

		public int Number
		{
			get { return number; }
		}

		public string FullName
		{
			get { return fullName; }
		}

		public IMessageLite MessageDefaultInstance
		{
			get { return messageDefaultInstance; }
		}

		/// <summary>
		/// What a message returns for this extension when it does not carry it.
		/// </summary>
		internal TExtension DefaultValue
		{
			get { return defaultValue; }
		}
	}
}
