/*
 * Stores impulse settings for the rigidbodies of a falling character and applies one matching
 * entry to a given rigidbody, looked up by its object's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000082 RID: 130
public class FallPhysics : ScriptableObject
{
	// Token: 0x060003DF RID: 991 RVA: 0x00A7D394 File Offset: 0x00A7D394
	/// <summary>
	/// Pushes one body of a falling character: by its bone's entry when bones lists it, else by
	/// affectAll. A bone using the body direction takes force and torque in the parent's space.
	/// </summary>
	public void PlayPhysics(Transform parent, Rigidbody item)
	{
		// Find takes the first entry whose boneName matches, so later duplicates are never used.
		FallPhysics.BonePhysics bone = this.bones.Find((FallPhysics.BonePhysics b) => b.boneName == item.name) ?? this.affectAll;
		// TransformDirection only rotates: a force of (0,0,5) under a parent facing world +X
		// becomes (5,0,0).
		Vector3 force = bone.useBodyDirection ? parent.TransformDirection(bone.force) : bone.force;
		Vector3 torque = bone.useBodyDirection ? parent.TransformDirection(bone.torque) : bone.torque;
		item.AddForce(force, ForceMode.Impulse);
		// Only torque is scaled; a torqueDirectionForce of 0 cancels the spin while the force
		// still applies.
		item.AddTorque(torque * bone.torqueDirectionForce, ForceMode.Impulse);
	}

	// Token: 0x04000288 RID: 648
	public List<FallPhysics.BonePhysics> bones;

	// Token: 0x04000289 RID: 649
	public FallPhysics.BonePhysics affectAll;

	// Token: 0x020001D1 RID: 465
	[Serializable]
	public class BonePhysics
	{
		// Token: 0x04000A5B RID: 2651
		public string boneName;

		// Token: 0x04000A5C RID: 2652
		public Vector3 force;

		// Token: 0x04000A5D RID: 2653
		public bool useBodyDirection;

		// Token: 0x04000A5E RID: 2654
		public Vector3 torque;

		// Token: 0x04000A5F RID: 2655
		public float torqueDirectionForce;
	}
}
