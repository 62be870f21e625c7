/*
 * Holds a design's accessory choices, each a bone plus an index into that bone's accessory list in
 * the shared resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class Design {
	public List<AccessoryIndex> accessories;

	[Serializable]
	public struct AccessoryIndex {
		public Character.Accessories bone;

		public int index;

		private AccessoriesData GetAccessoriesData() {
			switch (bone) {
				case Character.Accessories.Head: return The.Resources.headAccessories;
				case Character.Accessories.Body: return The.Resources.bodyAccessories;
				// Any bone other than Head or Body reads the hand list.
				default: return The.Resources.handAccessories;
			}
		}

		/// <summary>
		/// The indices the bone's accessories offer.
		/// </summary>
		private IEnumerable AccessoryOptions() {
			// A list of three accessories yields 0, 1 and 2; an empty one yields nothing.
			return Enumerable.Range(0, GetAccessoriesData().accessories.Count);
		}
	}
}
