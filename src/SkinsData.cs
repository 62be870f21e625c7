using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;

// Token: 0x0200002E RID: 46
public class SkinsData : ScriptableObject
{
	// Token: 0x0400011E RID: 286
	public List<Texture> skins;
}
