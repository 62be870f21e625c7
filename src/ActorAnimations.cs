using UnityEngine;

/// <summary>
/// The spot's preview of its actor: Start puts the spot's Animator in the Stand pose.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ActorAnimations : MonoBehaviour
{
	private void Start()
	{
		GetComponent<Animator>().SetBool(Character.bool_stand, true);
	}
}
