using System;
using System.Collections.Generic;

namespace ObtaTor
{
	// Token: 0x0200015C RID: 348
	[Serializable]
	public class ImpressionData
	{
		// Token: 0x040007F8 RID: 2040
		public int FirstStartTimestamp;

		// Token: 0x040007F9 RID: 2041
		public List<ImpressionObject> Data;

		// Token: 0x040007FA RID: 2042
		public List<string> AnalyzedEvents;
	}
}
