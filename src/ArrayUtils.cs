/*
 * Extension that shuffles a list in place with a Fisher–Yates pass over one shared Random, and a
 * search that returns the first matching item's position or -1.
 */
using System;
using System.Collections.Generic;

public static class ArrayUtils
{
	private static readonly Random Rng = new Random();

	public static void Shuffle<T>(this IList<T> list)
	{
		var n = list.Count;
		while (n > 1)
		{
			n--;
			var k = Rng.Next(n + 1);
			var value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	
	public static int FindIndex<T>(IEnumerable<T> items, Func<T, bool> predicate)
	{
		var index = 0;
		foreach (var item in items)
		{
			if (predicate(item)) { return index; }
			index++;
		}
		return -1;
	}
}
