using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x020000A2 RID: 162
[Serializable]
public class Structure
{
	// Token: 0x04000311 RID: 785
	public List<WorldStructure> worlds;
}
