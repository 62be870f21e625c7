/*
 * Places the shared exit effect on an exit point when the point starts.
 */
using UnityEngine;

// Token: 0x02000081 RID: 129
public class ExitPoint : PointOfInterest
{
	// Token: 0x060003DC RID: 988 RVA: 0x00A7C544 File Offset: 0x00A7C544
	/// <summary>
	/// Marks the exit with the exit effect.
	/// </summary>
	private void Start()
	{
		// The effect is parented to the point, so it moves with the point and is destroyed along
		// with it.
		Instantiate(The.Resources.exitEffect, transform.position, transform.rotation, transform);
	}

	// Token: 0x060003DD RID: 989 RVA: 0x00A7C60C File Offset: 0x00A7C60C
	protected override void OnDrawGizmos()
	{
	}

	// Token: 0x060003DE RID: 990 RVA: 0x00A7C6FC File Offset: 0x00A7C6FC
	public ExitPoint()
	{
	}

	// Token: 0x04000287 RID: 647
	public bool exclusiveToObjective;
}
