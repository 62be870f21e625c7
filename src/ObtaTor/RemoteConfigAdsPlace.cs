using System;

namespace ObtaTor
{
	// Token: 0x0200016F RID: 367
	[Serializable]
	public class RemoteConfigAdsPlace
	{
		// Token: 0x04000855 RID: 2133
		public string place;

		// Token: 0x04000856 RID: 2134
		public string group;

		// Token: 0x04000857 RID: 2135
		public string status;

		// Token: 0x04000858 RID: 2136
		public string type;
	}
}
