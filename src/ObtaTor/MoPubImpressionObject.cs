using System;

namespace ObtaTor
{
	// Token: 0x0200015D RID: 349
	[Serializable]
	public class MoPubImpressionObject
	{
		// Token: 0x040007FB RID: 2043
		public float cpm;

		// Token: 0x040007FC RID: 2044
		public string appId;

		// Token: 0x040007FD RID: 2045
		public string placeId;
	}
}
