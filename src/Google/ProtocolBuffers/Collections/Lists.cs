using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Google.ProtocolBuffers.Collections
{
	/// <summary>
	/// Turns the values read for a repeated field into the read-only list the message keeps.
	/// </summary>
	internal static class Lists
	{
		internal static ReadOnlyCollection<T> AsReadOnly<T>(List<T> list)
		{
			return list.Count == 0 ? ReadOnlyCollectionsCache.Get<T>() : new ReadOnlyCollection<T>(list);
		}
	}
}
