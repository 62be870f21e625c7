/*
 * Contract for objects that receive DeadlyPhysics.Data on a physics hit.
 */
using UnityEngine;

public interface IPhysicsKillable
{
	void OnPhysicsHit(DeadlyPhysics.Data data);
}
