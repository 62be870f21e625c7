using System;
using System.Collections.Generic;

namespace ObtaTor
{
	// Token: 0x0200015F RID: 351
	[Serializable]
	public class InAppData
	{
		// Token: 0x04000802 RID: 2050
		public List<InAppItem> Data;
	}
}
