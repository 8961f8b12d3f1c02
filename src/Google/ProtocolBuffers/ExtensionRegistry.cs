using System;
using System.Collections.Generic;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// The extensions known while parsing: an extendable message reads a field as an extension
	/// only when the registry holds an extension of its type with that field number.
	/// </summary>
	public sealed class ExtensionRegistry
	{
		private readonly Dictionary<KeyValuePair<Type, int>, IGeneratedExtensionLite> extensions =
			new Dictionary<KeyValuePair<Type, int>, IGeneratedExtensionLite>();

		private ExtensionRegistry()
		{
		}

		public static ExtensionRegistry CreateInstance()
		{
			return new ExtensionRegistry();
		}

		/// <summary>
		/// Adding an extension again, or another one under the same field number, keeps the last.
		/// </summary>
		public void Add<TContainer, TExtension>(GeneratedExtensionLite<TContainer, TExtension> extension)
		{
			extensions[new KeyValuePair<Type, int>(extension.ContainingType, extension.Number)] = extension;
		}

		internal IGeneratedExtensionLite FindByNumber(Type containingType, int fieldNumber)
		{
			IGeneratedExtensionLite extension;
			extensions.TryGetValue(new KeyValuePair<Type, int>(containingType, fieldNumber), out extension);
			return extension;
		}
	}
}
