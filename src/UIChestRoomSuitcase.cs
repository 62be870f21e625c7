/*
 * Opens a chest-room suitcase and shows its reward. Open stores the reward and callback, plays the
 * open trigger, shows the checkmark and spawns the reward object at the spawn point. CanBeOpened
 * turns false after the first Open, and Shake only jiggles the suitcase.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class UIChestRoomSuitcase : MonoBehaviour
{
	private void Awake()
	{
		_animator = GetComponent<Animator>();
		// The checkmark stays hidden until Open.
		checkmark.enabled = false;
	}

	public void Open(UIChestRoom.Reward reward, Action callback)
	{
		_opened = true;
		_reward = reward;
		_callback = callback;
		_animator.SetTrigger("open");
		checkmark.enabled = true;
		// Must come after the assignments above, since SpawnReward reads _reward and _callback.
		SpawnReward();
	}

	public bool CanBeOpened()
	{
		return !_opened;
	}

	public void Shake()
	{
		transform.DOShakePosition(0.5f, 0.03f, 40, 90);
	}

	/// <summary>
	/// Shows the reward (gems, a gun part's image or the cash sprite) over the suitcase, hands it on through the
	/// callback, and hides it a second later.
	/// </summary>
	public void SpawnReward()
	{
		// A part reward takes priority over currency; gems use rewardGems, and any other currency
		// uses rewardSprite.
		GameObject fly = _reward.parts ? rewardImage : (_reward.currency == UICurrencies.Types.Gems ? rewardGems : rewardSprite);
		fly.transform.position = spawnPoint.position;
		fly.SetActive(true);
		partReceivedEffect.SetActive(_reward.parts);
		_callback();
		DOVirtual.DelayedCall(1f, () => FinishFlygin(fly));
	}

	private void FinishFlygin(GameObject fly)
	{
		fly.SetActive(false);
		partReceivedEffect.SetActive(false);
	}

	[SerializeField]
	private GameObject partReceivedEffect;

	[SerializeField]
	private GameObject rewardSprite;

	[SerializeField]
	private GameObject rewardImage;

	[SerializeField]
	private GameObject rewardGems;

	[SerializeField]
	private Transform spawnPoint;

	[SerializeField]
	private SpriteRenderer checkmark;

	private Animator _animator;

	private bool _opened;

	private UIChestRoom.Reward _reward;

	private Action _callback;

	private static string click_negative;
}
