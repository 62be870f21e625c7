using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x02000078 RID: 120
[Serializable]
public class OutfitDesign : Design
{
	// Token: 0x060003B0 RID: 944 RVA: 0x00ABE464 File Offset: 0x00ABE464
	public OutfitDesign()
	{
	}

	// Token: 0x0400026A RID: 618
	public Outfits type;
}
