using System;
using Sirenix.OdinInspector;
using UnityEngine;
using World;

/// <summary>
/// Adding this spot also forces an Animator and an ActorAnimations onto the object.
/// </summary>
[RequireComponent(typeof(Animator), typeof(ActorAnimations))]
public class ActorSpot : Spot {
	#region Editor
	[SerializeField] private bool overrideHealth;

	[SerializeField] private int health;

	[SerializeField]
	private ExtraDetails extra;

	/// <summary>
	/// These are inspector slider limits only; values set from code are not clamped.
	/// </summary>
	[SerializeField, Range(-0.35f, 2.05f)]
	protected float speed;

	[SerializeField, Range(0f, 2.55f)]
	private float animationSpeed;

	[SerializeField] protected float walkAnimation;
	#endregion

	public ValueDropdownList<float> GetMovements() {
		return null;
	}

	#region Initialization

	public override void Initialize(AIDirector director, LevelInfo info) { }

	protected virtual Character AddCharacter(GameObject obj, string layerName = "Enemy") {
		return null;
	}

	protected virtual void UpdateActor(GameObject obj, AIDirector director) { }
	#endregion

	#region Debug

	public void OnDrawGizmosSelected() { }

    #endregion
}
