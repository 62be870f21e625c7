using UnityEngine;

// Token: 0x02000090 RID: 144
public abstract class Spot : MonoBehaviour
{
	// Token: 0x0600043D RID: 1085
	public abstract void Initialize(AIDirector director, World.LevelInfo info);
}
