using System;

namespace ObtaTor
{
	// Token: 0x02000161 RID: 353
	[Serializable]
	public class InAppResponseData
	{
		// Token: 0x0400080E RID: 2062
		public bool success;

		// Token: 0x0400080F RID: 2063
		public bool seen_before;

		// Token: 0x04000810 RID: 2064
		public string message;

		// Token: 0x04000811 RID: 2065
		public string adjust_iap_token;
	}
}
