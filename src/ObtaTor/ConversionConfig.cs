using System;
using UnityEngine;

namespace ObtaTor
{
	// Token: 0x02000158 RID: 344
	[Serializable]
	public class ConversionConfig
	{
		// Token: 0x040007E6 RID: 2022
		public int enabled;

		// Token: 0x040007E7 RID: 2023
		public int timer;
	}
}
