using System;
using Sirenix.OdinInspector;
using UnityEngine;

// Token: 0x0200007D RID: 125
[Serializable]
public class Route
{
	// Token: 0x020001CF RID: 463
	public enum Type
	{
		// Token: 0x04000A57 RID: 2647
		Escape,
		// Token: 0x04000A58 RID: 2648
		Cover
	}

	// Token: 0x060003B6 RID: 950 RVA: 0x00AD02FC File Offset: 0x00AD02FC
	private bool Validate(PointOfInterest point)
	{
		return default(bool);
	}

	// Token: 0x060003B7 RID: 951 RVA: 0x00AD03A0 File Offset: 0x00AD03A0
	private bool IsCorrecType(PointOfInterest point)
	{
		return default(bool);
	}

	// Token: 0x0400026F RID: 623
	public Route.Type type;

	// Token: 0x04000270 RID: 624
	public bool findClosest;

	// Token: 0x04000271 RID: 625
	public PointOfInterest target;
}
