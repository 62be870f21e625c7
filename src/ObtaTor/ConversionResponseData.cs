using System;

namespace ObtaTor
{
	// Token: 0x02000157 RID: 343
	[Serializable]
	public class ConversionResponseData
	{
		// Token: 0x040007E4 RID: 2020
		public ConversionConfig config;

		// Token: 0x040007E5 RID: 2021
		public ConversionSKADValues[] skadValues;
	}
}
