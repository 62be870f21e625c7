using System;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public Action onClose;
	public UI type;

	/// <summary>
	/// The default does nothing. The controller calls this before activating the object, and does
	/// not deactivate it on Hide.
	/// </summary>
	public virtual void Show() {
	}

	public virtual void Hide() {
	}
}
