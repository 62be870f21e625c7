using System;
using UnityEngine;

/// <summary>
/// Suitcase in the chest room holding one UIChestRoom.Reward; Open stores the reward with a
/// callback, and serialized objects cover reward visuals and checkmark.
/// </summary>
public class UIChestRoomSuitcase : MonoBehaviour
{
	private void Awake()
	{
		
	}

	public void Open(UIChestRoom.Reward reward, Action callback)
	{
		
	}

	public bool CanBeOpened()
	{
		return false;
	}

	public void Shake()
	{
		
	}

	public void SpawnReward()
	{
		
	}

	private void FinishFlygin(GameObject fly)
	{
		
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
