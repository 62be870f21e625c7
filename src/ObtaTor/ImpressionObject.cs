using System;

namespace ObtaTor
{
	// Token: 0x0200015B RID: 347
	[Serializable]
	public class ImpressionObject
	{
		// Token: 0x040007F5 RID: 2037
		public string Type;

		// Token: 0x040007F6 RID: 2038
		public int Timestamp;

		// Token: 0x040007F7 RID: 2039
		public float CPM;
	}
}
