/*
 * Small helpers for putting sequences in random order, picking a random element, and counting
 * occurrences per key in a Dictionary<K, int>.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumerableExtension {

	/// <summary>
	/// Each element gets a new random Guid as its sort key; the query is lazy, so each enumeration
	/// gives a new order.
	/// </summary>
	public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source) => source.OrderBy(x => Guid.NewGuid());

	/// <summary>
	/// Returns default(T) for an empty sequence.
	/// </summary>
	public static T PickRandom<T>(this IEnumerable<T> enumerable) => enumerable.Shuffle().FirstOrDefault();

	public static void SetOrIncrement<K>(this Dictionary<K, int> dictionary, K key) {
		if (dictionary.TryGetValue(key, out var value)) {
			dictionary[key] = value + 1;
		}
		else {
			// A missing key starts at 1.
			dictionary[key] = 1;
		}
	}

	public static int Total<K>(this Dictionary<K, int> dictionary) {
		int total = 0;
		foreach (var valuePair in dictionary) {
			total += valuePair.Value;
		}

		return total;
	}
}
