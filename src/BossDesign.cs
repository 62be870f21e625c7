using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x0200007A RID: 122
[Serializable]
public class BossDesign : Design
{
	// Token: 0x060003B2 RID: 946 RVA: 0x00AE5AAC File Offset: 0x00AE5AAC
	public BossDesign()
	{
	}

	// Token: 0x0400026C RID: 620
	public Bosses type;
}
