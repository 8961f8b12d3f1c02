/*
 * Clones a component onto another GameObject by adding one of the same runtime type and copying
 * every instance field, public or not, then every public property that can be both read and
 * written; a null original gives null.
 */
using System.Reflection;
using UnityEngine;

namespace Sh
{
	public static class ComponentUtils
	{
		public static T CopyComponent<T>(T original, GameObject destination) where T : Component
		{
			if (original == null) return null;
			var type = original.GetType();
			var dst = destination.AddComponent(type);
			var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (var field in fields)
			{
				field.SetValue(dst, field.GetValue(original));
			}

			var props = type.GetProperties();
			foreach (var prop in props)
			{
				if (prop.CanWrite && prop.CanRead)
					prop.SetValue(dst, prop.GetValue(original, null), null);
			}

			return dst as T;
		}
	}
}
