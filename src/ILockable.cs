/*
 * Lock-on target contract: a position to return and an alive check.
 */
using UnityEngine;

public interface ILockable
{
	Vector3 ReturnTarget();

	bool AliveCheck();
}
