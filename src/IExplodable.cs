/*
 * Contract for objects told of an explosion through its ExplosionData.
 */
using UnityEngine;

public interface IExplodable
{
	void OnExplosion(Explosive.ExplosionData data);
}
