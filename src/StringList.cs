using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x020000A4 RID: 164
[Serializable]
public class StringList
{
	// Token: 0x04000313 RID: 787
	public List<string> list;
}
