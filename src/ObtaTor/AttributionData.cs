using System;

namespace ObtaTor
{
	// Token: 0x02000166 RID: 358
	[Serializable]
	public class AttributionData
	{
		// Token: 0x04000827 RID: 2087
		public string Attribution;

		// Token: 0x04000828 RID: 2088
		public string AttributionToken;
	}
}
