using System;
using System.Collections.Generic;

namespace ObtaTor
{
	// Token: 0x02000156 RID: 342
	[Serializable]
	public class ConversionData
	{
		// Token: 0x040007E2 RID: 2018
		public ConversionConfig config;

		// Token: 0x040007E3 RID: 2019
		public List<ConversionSKADValues> skadValues;
	}
}
