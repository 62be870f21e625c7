using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x020000A3 RID: 163
[Serializable]
public class WorldStructure
{
	// Token: 0x04000312 RID: 786
	public List<Level.Type> structure;

	/// <summary>
	/// The sniper ranges this world's levels may get.
	/// </summary>
	public List<SniperShootingRange> ranges;

	public SniperShootingRange GetRandomSniperRange()
	{
		return ranges[UnityEngine.Random.Range(0, ranges.Count)];
	}
}
