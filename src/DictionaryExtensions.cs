/*
 * Indexes the dictionary directly, so a missing key throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public static class DictionaryExtensions
{
	public static L GetValueForKey<T, L>(this Dictionary<T, L> dict, T key)
	{
		return dict[key];
	}
}
