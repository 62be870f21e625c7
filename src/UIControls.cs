using System;
using UnityEngine;
using UnityEngine.UI;

public class UIControls : MonoBehaviour
{
	private void Awake()
	{
		
	}

	public void UpdateUI(Focus focus, bool canShoot, ShootingMode _mode)
	{
		// Fire button shows only in Game focus and never in Vehicle mode.
		fireButton.SetActive(focus == Focus.Game && _mode != ShootingMode.Vehicle);
	}

	private void UpdateReload(float progress)
	{
		fireImg.fillAmount = MathUtilities.Clamp(progress);
	}

	private void OnEnable()
	{
		// Removing before adding keeps exactly one subscription even if OnEnable runs twice;
		// Delegate.Remove matches by target and method, so a fresh delegate instance works.
		SideButton.OnSideButtonPressed = (Action<float, Vector2>)Delegate.Remove(SideButton.OnSideButtonPressed, new Action<float, Vector2>(SideScrolling));
		SideButton.OnSideButtonPressed = (Action<float, Vector2>)Delegate.Combine(SideButton.OnSideButtonPressed, new Action<float, Vector2>(SideScrolling));
	}

	private void OnDisable()
	{
		SideButton.OnSideButtonPressed = (Action<float, Vector2>)Delegate.Remove(SideButton.OnSideButtonPressed, new Action<float, Vector2>(SideScrolling));
	}

	private void SideScrolling(float amount, Vector2 delta)
	{
		// Side swipes apply only while focus is Game or MiniGame.
		if(UIManager.instance.GetFocus() != Focus.MiniGame && UIManager.instance.GetFocus() != Focus.Game) return;
		
		// With a focused vehicle, only non-negative swipes pass, and only once traversed reaches
		// 0.998; otherwise scrolling and camera motion are zeroed so stale values don't persist.
		if(LevelManager.player.movement.GetFocusedVehicle() == null || amount >= 0f && LevelManager.player.movement.GetFocusedVehicle().traversed >= 0.998f)
		{
			LevelManager.player.sideScrolling = amount;
			LevelManager.player.cameraMotion = delta;
		}
		else
		{
			LevelManager.player.sideScrolling = 0f;
			LevelManager.player.cameraMotion = Vector2.zero;
		}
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
