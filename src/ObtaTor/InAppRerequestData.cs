using System;

namespace ObtaTor
{
	// Token: 0x02000162 RID: 354
	[Serializable]
	public class InAppRerequestData
	{
		// Token: 0x04000812 RID: 2066
		public string product_id;

		// Token: 0x04000813 RID: 2067
		public string currency;

		// Token: 0x04000814 RID: 2068
		public float price;

		// Token: 0x04000815 RID: 2069
		public string json;

		// Token: 0x04000816 RID: 2070
		public string signature;
	}
}
