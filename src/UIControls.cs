using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public class UIControls : MonoBehaviour
{
	/// <summary>
	/// True while a finger that went down on the gameplay UI is held: that touch is the UI's.
	/// </summary>
	public bool Active => LeanTouch.Fingers.Exists(finger => finger.StartedOverGui);

	/// <summary>
	/// True while a finger is over a UI element.
	/// </summary>
	public bool Pressed => LeanTouch.Fingers.Exists(finger => finger.IsOverGui);

	private void Awake()
	{
		fireImg = fireButton.GetComponent<Image>();
	}

	public void UpdateUI(Focus focus, bool canShoot, ShootingMode _mode)
	{
		// Fire button shows only in Default focus.
		fireButton.SetActive(focus == Focus.Default);
	}

	private void UpdateReload(float progress)
	{
		fireImg.fillAmount = Mathf.Clamp01(progress);
	}

	private void OnEnable()
	{
		// Removing before adding keeps exactly one subscription even if OnEnable runs twice;
		// Delegate.Remove matches by target and method, so a fresh delegate instance works.
		MovementControls.onScrolling -= SideScrolling;
		MovementControls.onScrolling += SideScrolling;
		Player.onReloadingProgress += UpdateReload;
	}

	private void OnDisable()
	{
		MovementControls.onScrolling -= SideScrolling;
		Player.onReloadingProgress -= UpdateReload;
	}

	private void SideScrolling(float amount, Vector2 delta)
	{
		// Side swipes apply only while focus is Default.
		if(The.Controls.GetFocus() != Focus.Default) return;
		
		// The horizontal swipe (delta.x) turns the player's camera sideways and the vertical one
		// (amount) turns it up and down.
		Player.current.GetComponent<PlayerCamera>().Rotate(new Vector2(delta.x, amount));
	}

	public void GameUpdate(float delta, int fingerCount)
	{
		
	}

	[SerializeField]
	private GameObject fireButton;

	[SerializeField]
	private GameObject hiddenFire;

	[SerializeField]
	private GameObject cancel;

	[SerializeField]
	private Image reload;

	[SerializeField]
	private Image left;

	[SerializeField]
	private Image right;

	private Image fireImg;
}
