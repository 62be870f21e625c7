using System;

namespace ObtaTor
{
	// Token: 0x02000150 RID: 336
	[Serializable]
	public class AttributionResponseData
	{
		// Token: 0x0400079A RID: 1946
		public string error;

		// Token: 0x0400079B RID: 1947
		public int reloadConfig;

		// Token: 0x0400079C RID: 1948
		public int success;
	}
}
