using System.Collections;
using System.Collections.Generic;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public class UIChestRoom : UIPanel
{
	/// <summary>
	/// Value type: list elements and GiveReward arguments are copies, so a changed field must be
	/// written back into _rewards.
	/// </summary>
	public struct Reward
	{
		public int reward;

		public int value;

		public UICurrencies.Types currency;

		public bool parts;

		public Sprite sprite;

		public Transform reference;
	}

	[SerializeField, Header("Keys")]
	private UIFadeAnim keys;

	[SerializeField]
	private UISlicedProgress progress;

	[SerializeField]
	private Text progressText;

	[SerializeField]
	private Text weaponNameText;

	[SerializeField]
	private GameObject nextButton;

	[SerializeField]
	private Button noThanks;

	[SerializeField]
	private Animator dealer;

	[SerializeField]
	private GameObject dialog;

	[SerializeField]
	private Material flashyMat;

	[SerializeField]
	private GameObject blocker;

	[SerializeField]
	private GameObject cashMark;

	[SerializeField, Header("Unlock")]
	private Transform weaponSpot;

	[SerializeField]
	private GameObject weaponUnlocked;

	[SerializeField]
	private GameObject weaponPrize;

	[SerializeField, Header("Currency")]
	private GameObject cashPrize;

	[SerializeField]
	private Text bestCashValue;

	private UIChestRoomTop _topUI;

	private List<Reward> _rewards;

	private int _keys;

	private int _adsCanWatch;

	private int _refillAmount;

	private int _unlocked;

	private UIChestRoomNewGun _weaponUI;

	private int _bestCash;

	private bool _canCollect;

	private Gun.Type _gunToUnlock;

	private WatchAdButton _adButton;

	private bool _ready;

	private string flashAmount;

	/// <summary>
	/// Readonly fixes only the reference; the inner lists stay mutable and are shared by every
	/// instance.
	/// </summary>
	private static readonly List<List<int>> reward_config;

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public override void Show()
	{
	}

	public override void Hide()
	{
	}

	private void FingerDown(LeanFinger finger)
	{
	}

	private void GiveReward(Reward reward)
	{
	}

	private void OnExitNewGun()
	{
	}

	private void Init()
	{
	}

	private string GetTapText()
	{
		return null;
	}

	private void SetGunId()
	{
	}

	private List<int> GetAndSetAvailableUnlocks()
	{
		return null;
	}

	/// <summary>
	/// The request loads asynchronously; its asset is usable only once isDone is true or completed
	/// fires.
	/// </summary>
	public static ResourceRequest AddOutline(Gun.Type gun)
	{
		return null;
	}

	private void OnOutlineLoaded(GameObject prefab)
	{
	}

	private void UpdateUnlocks()
	{
	}

	private void UpdateUnlock(Reward reward)
	{
	}

	private void UpdateUnlockProgress(int unlocked, int total)
	{
	}

	/// <summary>
	/// Runs only when started with StartCoroutine; calling it directly executes none of its body.
	/// </summary>
	private IEnumerator GenerateRewards()
	{
		yield break;
	}

	private Image GetUnlockAt(int i)
	{
		return null;
	}

	private void OnUseKey()
	{
	}

	private void RefillKeys()
	{
	}

	private bool CanUseKey()
	{
		return false;
	}

	private void ShowButton()
	{
	}

	private void SetupAd()
	{
	}

	private void OnWatched()
	{
	}

	private void ShowKeys()
	{
	}

	public void AllowCollecting()
	{
	}

	public void OnNoThanks()
	{
	}

	private void HideKey(Transform key)
	{
	}

	public void ShowDialog(string text, bool reactivate = true)
	{
	}
}
