/*
 * Contract for anything exposing a single parameterless Interact action.
 */
using UnityEngine;

public interface IInteractable
{
	void Interact();
}
