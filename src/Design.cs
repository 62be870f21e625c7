using System;
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class Design {
	public List<AccessoryIndex> accessories;

	/// <summary>
	/// Serializable so Unity can store these entries in the accessories list.
	/// </summary>
	[Serializable]
	public struct AccessoryIndex {
		public Character.Accessories bone;

		public int index;

		private AccessoriesData GetAccessoriesData() {
			return null;
		}

		private IEnumerable AccessoryOptions() {
			return null;
		}
	}
}
