using System;
using UnityEngine;

// Token: 0x02000102 RID: 258
[CreateAssetMenu(menuName = "Settings/3D sound settings")]
public class SoundSettings3D : ScriptableObject
{
	// Token: 0x040005D4 RID: 1492
	[Range(0f, 5f)]
	public float dopplerLevel;

	// Token: 0x040005D5 RID: 1493
	[Range(0f, 360f)]
	public int spread;

	// Token: 0x040005D6 RID: 1494
	public AudioRolloffMode volumeRolloff = AudioRolloffMode.Logarithmic;

	// Token: 0x040005D7 RID: 1495
	public float minDistance = 1f;

	// Token: 0x040005D8 RID: 1496
	public float maxDistance = 30f;
}
