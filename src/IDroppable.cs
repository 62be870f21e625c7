/*
 * Contract for objects that set up colliders and react when dropped.
 */
using UnityEngine;

public interface IDroppable
{
	void InitColliders();
	void OnDrop();
}
