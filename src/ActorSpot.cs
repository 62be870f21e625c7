using System;
using Sirenix.OdinInspector;
using UnityEngine;
using static World;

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

	[SerializeField] private ActorBehaviour behaviours = new ActorBehaviour();
	#endregion

	public ValueDropdownList<float> GetMovements() {
		return null;
	}

	#region Initialization

	/// <summary>
	/// Spawns a civilian here: the character model dressed by the spot's designer, as a Humanoid.
	/// </summary>
	public override void Initialize(AIDirector director, LevelInfo info) {
		GameObject obj = Instantiate(The.Resources.character, transform.position, transform.rotation);
		AddCharacter(obj).UpdateCharacter(GetComponent<ActorDesigner>().design);
		obj.AddComponent<Humanoid>();
		UpdateActor(obj, director);
	}

	/// <summary>
	/// Puts the whole model on the layer and sets its animation speed.
	/// </summary>
	protected virtual Character AddCharacter(GameObject obj, string layerName = "Enemy") {
		int layer = LayerMask.NameToLayer(layerName);
		foreach (Transform t in obj.GetComponentsInChildren<Transform>(true))
			t.gameObject.layer = layer;
		Character character = obj.GetComponent<Character>();
		character.SetAnimationSpeed(animationSpeed);
		return character;
	}

	/// <summary>
	/// Gives the spawned actor the spot's speed and, when overridden, its health.
	/// </summary>
	protected virtual void UpdateActor(GameObject obj, AIDirector director) {
		obj.GetComponent<Actor>().SetDefaultSpeed(speed);
		obj.GetComponent<Actor>().SetBehaviours(behaviours);
		if (overrideHealth)
			obj.GetComponent<Health>().ResetHealthTo(health);
	}
	#endregion

	#region Debug

	public void OnDrawGizmosSelected() { }

    #endregion
}
