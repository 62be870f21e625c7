/*
 * Base designer component; IsValid accepts every design unless a subclass overrides it.
 */
using UnityEngine;
using UnityEngine.Events;
using Sirenix.OdinInspector;

public class CharacterDesigner : MonoBehaviour {

	public virtual bool IsValid() {
		return true;
	}
}
