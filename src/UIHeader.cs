/*
 * Moves a header among its siblings; BringTo records the index so BringBackToLastSiblingIndex can
 * reapply it, while BringToNoRestore does not record it.
 */
using UnityEngine;

public class UIHeader : MonoBehaviour {
	public Headers type;
	private int lastSiblingIndex;

	public void BringTo(int index) {
		lastSiblingIndex = index;
		transform.SetSiblingIndex(index);
	}

	public void BringBackToLastSiblingIndex() {
		transform.SetSiblingIndex(lastSiblingIndex);
	}

	public void BringToNoRestore(int index) {
		transform.SetSiblingIndex(index);
	}
}
