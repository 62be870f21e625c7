using System;

namespace ObtaTor
{
	// Token: 0x0200014F RID: 335
	[Serializable]
	public class AttributionRequestData
	{
		// Token: 0x04000792 RID: 1938
		public string adid;

		// Token: 0x04000793 RID: 1939
		public string network;

		// Token: 0x04000794 RID: 1940
		public string adgroup;

		// Token: 0x04000795 RID: 1941
		public string campaign;

		// Token: 0x04000796 RID: 1942
		public string creative;

		// Token: 0x04000797 RID: 1943
		public string clickLabel;

		// Token: 0x04000798 RID: 1944
		public string trackerName;

		// Token: 0x04000799 RID: 1945
		public string trackerToken;
	}
}
