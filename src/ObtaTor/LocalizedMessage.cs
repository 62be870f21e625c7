using System.Collections.Generic;

namespace ObtaTor
{
	// Token: 0x0200016E RID: 366
	public class LocalizedMessage
	{
		// Token: 0x04000853 RID: 2131
		public List<string> messages;

		// Token: 0x04000854 RID: 2132
		public bool defaultValue;
	}
}
