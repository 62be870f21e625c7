using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Rendering;

// Token: 0x02000079 RID: 121
[Serializable]
public class ActorDesign : Design
{
	// Token: 0x060003B1 RID: 945 RVA: 0x00ADCFF8 File Offset: 0x00ADCFF8
	public ActorDesign()
	{
	}

	// Token: 0x0400026B RID: 619
	public Actors type;
}
