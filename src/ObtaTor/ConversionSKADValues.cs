using System;

namespace ObtaTor
{
	// Token: 0x02000159 RID: 345
	[Serializable]
	public class ConversionSKADValues
	{
		// Token: 0x040007E8 RID: 2024
		public string id;

		// Token: 0x040007E9 RID: 2025
		public int value;

		// Token: 0x040007EA RID: 2026
		public int kind;
	}
}
