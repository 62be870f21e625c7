using System;
using System.Collections;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Action onClose;
	public UI type;

	/// <summary>
	/// The default does nothing. The controller calls this before activating the object.
	/// </summary>
	public virtual void Show() {
	}

	/// <summary>
	/// Deactivates the panel, so the controller's next Show opens it again, and tells onClose.
	/// </summary>
	public virtual void Hide() {
		gameObject.SetActive(false);
		onClose?.Invoke();
	}

	/// <summary>
	/// Runs action one frame later, once the panel has finished showing.
	/// </summary>
	protected IEnumerator WaitFrame(Action action) {
		yield return null;
		action();
	}
}
