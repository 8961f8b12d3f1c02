using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// One shared empty read-only collection per element type, used for repeated fields that hold
	/// nothing.
	/// </summary>
	public static class ReadOnlyCollectionsCache
	{
		public static ReadOnlyCollection<T> Get<T>()
		{
			return Empty<T>.Instance;
		}

		private static class Empty<T>
		{
			internal static readonly ReadOnlyCollection<T> Instance = new ReadOnlyCollection<T>(new List<T>());
		}
	}
}
