using UnityEngine;

namespace ObtaTor
{
	// Token: 0x02000165 RID: 357
	public enum ATTrackingAuthorizationStatus
	{
		// Token: 0x04000821 RID: 2081
		None,
		// Token: 0x04000822 RID: 2082
		NotDetermined,
		// Token: 0x04000823 RID: 2083
		SystemDenied,
		// Token: 0x04000824 RID: 2084
		Restricted,
		// Token: 0x04000825 RID: 2085
		Denied,
		// Token: 0x04000826 RID: 2086
		Authorized
	}
}
