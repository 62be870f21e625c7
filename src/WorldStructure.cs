using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

// Token: 0x020000A3 RID: 163
[Serializable]
public class WorldStructure
{
	// Token: 0x04000312 RID: 786
	public List<Level.Type> structure;
}
