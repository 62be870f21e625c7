/*
 * Runs the chest room, where keys open suitcases that each hold one reward from a shuffled list.
 * Enabling the panel builds that list from reward_config, which remote config can override,
 * together with the parts still missing from the next gun to unlock. Each tap spends a key, takes
 * the first reward and grants it once the suitcase's opening finishes. Init must run before the
 * rewards are built, because GenerateRewards reads the gun, keys and ad button it sets. Key counts
 * are kept both in _keys and in Var.save.keys, and finding a gun's last part unlocks it and moves
 * the room on to the next gun.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIChestRoom : UIPanel
{
	/// <summary>
	/// For a part reward, reward holds the part's index and value is 1. For currency rewards, value
	/// holds the amount.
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

	/// <summary>
	/// Ad refills left this visit. Init sets it to 1 and OnWatched uses it up.
	/// </summary>
	private int _adsCanWatch;

	/// <summary>
	/// Keys added by one ad refill. Init sets it to 3.
	/// </summary>
	private int _refillAmount;

	private int _unlocked;

	private UIChestRoomNewGun _weaponUI;

	private int _bestCash;

	/// <summary>
	/// Stays false until GenerateRewards finishes, so taps do nothing while the rewards are being
	/// built.
	/// </summary>
	private bool _canCollect;

	private Gun.Type _gunToUnlock;

	private WatchAdButton _adButton;

	private bool _ready;

	private string flashAmount;

	/// <summary>
	/// Static, so shared by every visit. Remote overrides replace the lists' contents in place, and
	/// those contents stay for later visits.
	/// </summary>
	private static readonly List<List<int>> reward_config;

	/// <summary>
	/// The room's rewards by kind: cash amounts, gem amounts and gun parts (one entry per part); the remote
	/// config's chest-room cash and gem rewards replace the first two when set.
	/// </summary>
	static UIChestRoom()
	{
		reward_config = new List<List<int>> { new List<int> { 100, 150, 250, 400, 600 }, new List<int> { 5, 10 }, new List<int> { 1, 1 } };
	}

	private void OnEnable()
	{
		LeanTouch.OnFingerDown += FingerDown;
		// The coroutine runs up to its half-second wait at once, then unblocks taps after it.
		StartCoroutine(GenerateRewards());
	}

	private void OnDisable()
	{
		LeanTouch.OnFingerDown -= FingerDown;
	}

	/// <summary>
	/// Only resets per-visit state. The rewards are built in OnEnable.
	/// </summary>
	public override void Show()
	{
		Init();
	}

	/// <summary>
	/// Leaving the room returns to the game: the keys left are saved and the gameplay HUD shows again.
	/// </summary>
	public override void Hide()
	{
		Var.save.keys = _keys;
		Var.SaveGame();
		base.Hide();
		UIController.Get.Show(UI.Gameplay);
	}

	/// <summary>
	/// A tap on a closed suitcase opens it with a key, or shakes it when no key is left.
	/// </summary>
	private void FingerDown(LeanFinger finger)
	{
		// Ignores taps before collecting is allowed, taps over UI, and taps whose ray hits no
		// collider.
		if (!_canCollect || finger.IsOverGui || !Physics.Raycast(Camera.main.ScreenPointToRay(finger.ScreenPosition), out RaycastHit hit))
		{
			return;
		}
		UIChestRoomSuitcase suitcase = hit.collider.GetComponentInParent<UIChestRoomSuitcase>();
		if (suitcase == null || !suitcase.CanBeOpened())
		{
			return;
		}
		// With no key, or no reward left to hand out, the suitcase only shakes and the dealer
		// repeats the matching line.
		if (!CanUseKey() || _rewards.Count == 0)
		{
			suitcase.Shake();
			ShowDialog(GetTapText());
			return;
		}
		// The key is spent at once, but the reward is granted only when the opening animation
		// calls back.
		OnUseKey();
		Reward reward = _rewards[0];
		_rewards.RemoveAt(0);
		suitcase.Open(reward, () => GiveReward(reward));
	}

	/// <summary>
	/// Part rewards carry the Cash currency, so the refresh below updates the cash display even for
	/// a part. The game saves after every reward, and ShowButton brings up the ad and exit buttons
	/// once the last key is gone.
	/// </summary>
	private void GiveReward(Reward reward)
	{
		if (reward.parts)
		{
			UpdateUnlock(reward);
		}
		else if (reward.currency == UICurrencies.Types.Gems)
		{
			Var.save.AddGems(reward.value);
		}
		else
		{
			Var.save.AddCash(reward.value);
		}
		The.Currency.GetCurrency(reward.currency).UpdateCurrency();
		Var.SaveGame();
		ShowButton();
	}

	/// <summary>
	/// After the popup closes, the room picks the next locked gun, adds it to the save if needed
	/// and repaints the part icons for it.
	/// </summary>
	private void OnExitNewGun()
	{
		weaponUnlocked.SetActive(false);
		SetGunId();
		GetAndSetAvailableUnlocks();
		UpdateUnlocks();
	}

	private void Init()
	{
		_topUI = FindObjectOfType<UIChestRoomTop>();
		_weaponUI = _topUI.newGunPopup;
		_weaponUI.Init();
		_adButton = GetComponentInChildren<WatchAdButton>(true);
		_keys = Var.save.keys;
		_adsCanWatch = 1;
		_refillAmount = 3;
		_canCollect = false;
		_ready = false;
		Var.save.cooldowns.chest_room_visits++;
		weaponUnlocked.SetActive(false);
		dialog.SetActive(false);
		SetGunId();
		UIController.Get.Hide(UI.Gameplay);
	}

	private string GetTapText()
	{
		return SayKit.Get(CanUseKey() ? "chest_room_tap" : "chest_room_no_keys");
	}

	/// <summary>
	/// The gun the parts build: the next one the save does not hold unlocked.
	/// </summary>
	private void SetGunId()
	{
		_gunToUnlock = Var.GetNextUnlockableGun();
		weaponNameText.text = The.Resources.GetGunData(_gunToUnlock).GetName();
		// The model loads asynchronously, and the cast gives back the requested prefab once
		// loading completes.
		AddOutline(_gunToUnlock).completed += op => OnOutlineLoaded(((ResourceRequest)op).asset as GameObject);
	}

	/// <summary>
	/// The parts (by index, one per unlock image) of the gun to unlock still missing; the gun enters the save,
	/// locked, the first time.
	/// </summary>
	private List<int> GetAndSetAvailableUnlocks()
	{
		GunSave gun = Var.save.arsenal.guns.Find(g => g.type == _gunToUnlock);
		if (gun == null)
		{
			// The empty lists let later Contains and Add calls work on a gun that is new to the
			// save.
			gun = new GunSave { type = _gunToUnlock, attachments = new List<string>(), skins = new List<int>(), unlocked_parts = new List<int>() };
			Var.save.arsenal.guns.Add(gun);
		}
		List<int> available = new List<int>();
		// The part count is weaponPrize's child count. For example, with 4 children and
		// unlocked_parts {0, 2}, this returns {1, 3}.
		for (int i = 0; i < weaponPrize.transform.childCount; i++)
		{
			if (!gun.unlocked_parts.Contains(i))
			{
				available.Add(i);
			}
		}
		return available;
	}

	public static ResourceRequest AddOutline(Gun.Type gun)
	{
		return Resources.LoadAsync<GameObject>("Weapons/" + gun);
	}

	private void OnOutlineLoaded(GameObject prefab)
	{
		// Clears the previous gun's model so only one stays under the spot.
		foreach (Transform old in weaponSpot)
		{
			Destroy(old.gameObject);
		}
		Instantiate(prefab, weaponSpot);
	}

	private void UpdateUnlocks()
	{
		// Relies on GetAndSetAvailableUnlocks having already added the gun to the save.
		List<int> parts = Var.save.arsenal.guns.Find(g => g.type == _gunToUnlock).unlocked_parts;
		for (int i = 0; i < weaponPrize.transform.childCount; i++)
		{
			// Found parts show in white and missing ones as black silhouettes.
			GetUnlockAt(i).color = parts.Contains(i) ? Color.white : Color.black;
		}
		UpdateUnlockProgress(parts.Count, weaponPrize.transform.childCount);
	}

	/// <summary>
	/// A part found: once every part is there the gun unlocks and the new-gun popup shows it.
	/// </summary>
	private void UpdateUnlock(Reward reward)
	{
		GunSave gun = Var.save.arsenal.guns.Find(g => g.type == _gunToUnlock);
		gun.unlocked_parts.Add(reward.reward);
		UpdateUnlocks();
		if (gun.unlocked_parts.Count >= weaponPrize.transform.childCount)
		{
			gun.unlocked = true;
			weaponUnlocked.SetActive(true);
			_weaponUI.Display(The.Resources.GetGunData(gun.type), OnExitNewGun);
		}
	}

	private void UpdateUnlockProgress(int unlocked, int total)
	{
		// Guards against dividing by zero when there are no parts. For example, 3 of 4 parts gives
		// a fill of 0.75 and the text "3/4".
		progress.SetFill(total > 0 ? (float)unlocked / total : 0f);
		progressText.text = unlocked + "/" + total;
	}

	private IEnumerator GenerateRewards()
	{
		blocker.SetActive(true);
		SayKitGameConfig config = The.Resources.remoteConfig;
		if (!string.IsNullOrEmpty(config.chest_room_cash_rewards))
		{
			reward_config[0].Clear();
			// Expects comma-separated integers; int.Parse throws on anything else.
			reward_config[0].AddRange(config.chest_room_cash_rewards.Split(',').Select(int.Parse));
		}
		if (!string.IsNullOrEmpty(config.chest_room_gem_rewards))
		{
			reward_config[1].Clear();
			reward_config[1].AddRange(config.chest_room_gem_rewards.Split(',').Select(int.Parse));
		}
		List<int> unlocks = GetAndSetAvailableUnlocks();
		_rewards = new List<Reward>();
		foreach (int cash in reward_config[0])
		{
			// The integer Random.Range excludes its maximum, so a base of 100 gains between 0 and
			// chest_room_extra_cash_rng_max minus 1.
			_rewards.Add(new Reward { value = cash + Random.Range(0, config.chest_room_extra_cash_rng_max), currency = UICurrencies.Types.Cash });
		}
		foreach (int gems in reward_config[1])
		{
			_rewards.Add(new Reward { value = gems, currency = UICurrencies.Types.Gems });
		}
		// Parts are capped by both lists. With the default two entries, at most two parts are
		// offered, and only one if a single part is missing.
		for (int i = 0; i < reward_config[2].Count && i < unlocks.Count; i++)
		{
			_rewards.Add(new Reward { reward = unlocks[i], value = 1, parts = true, currency = UICurrencies.Types.Cash });
		}
		// Shuffled: which suitcase holds what is left to chance.
		for (int i = _rewards.Count - 1; i > 0; i--)
		{
			// j runs from 0 to i inclusive, so every order is equally likely.
			int j = Random.Range(0, i + 1);
			Reward swap = _rewards[i];
			_rewards[i] = _rewards[j];
			_rewards[j] = swap;
		}
		// The best-cash label uses the largest base amount, without the random extra.
		_bestCash = reward_config[0].Max();
		bestCashValue.text = _bestCash.ToString();
		UpdateUnlocks();
		ShowKeys();
		ShowButton();
		yield return new WaitForSeconds(0.5f);
		blocker.SetActive(false);
		_ready = true;
		ShowDialog(GetTapText());
		AllowCollecting();
	}

	private Image GetUnlockAt(int i)
	{
		return weaponPrize.transform.GetChild(i).GetComponent<Image>();
	}

	private void OnUseKey()
	{
		_keys--;
		Var.save.keys = _keys;
		if (_keys < keys.transform.childCount)
		{
			// After the decrement, the child at index _keys is the highest key still lit. With 3
			// keys, the count drops to 2 and child 2 hides. The check skips hiding when there are
			// more keys than icons.
			HideKey(keys.transform.GetChild(_keys));
		}
		The.Currency.GetCurrency(UICurrencies.Types.Keys).UpdateCurrency();
	}

	private void RefillKeys()
	{
		_keys += _refillAmount;
		Var.save.keys = _keys;
		Var.SaveGame();
		ShowKeys();
		ShowButton();
		ShowDialog(GetTapText());
	}

	private bool CanUseKey()
	{
		return _keys > 0;
	}

	/// <summary>
	/// Without keys the room offers a refill by ad (while one is left) and the way out.
	/// </summary>
	private void ShowButton()
	{
		bool noKeys = !CanUseKey();
		// The ad's countdown starts when the keys run out.
		if (noKeys && _adsCanWatch > 0)
		{
			SetupAd();
		}
		else
		{
			_adButton.gameObject.SetActive(false);
		}
		noThanks.gameObject.SetActive(noKeys);
		nextButton.SetActive(noKeys);
	}

	private void SetupAd()
	{
		_adButton.Setup("chest_room_keys", OnWatched);
	}

	private void OnWatched()
	{
		_adsCanWatch--;
		RefillKeys();
	}

	private void ShowKeys()
	{
		for (int i = 0; i < keys.transform.childCount; i++)
		{
			// Lights the first _keys icons. For example, 3 keys out of 5 icons lights children 0
			// to 2.
			keys.transform.GetChild(i).gameObject.SetActive(i < _keys);
		}
		The.Currency.GetCurrency(UICurrencies.Types.Keys).UpdateCurrency();
	}

	public void AllowCollecting()
	{
		_canCollect = true;
	}

	public void OnNoThanks()
	{
		Hide();
	}

	private void HideKey(Transform key)
	{
		key.gameObject.SetActive(false);
	}

	public void ShowDialog(string text, bool reactivate = true)
	{
		// Passing reactivate as false hides the dialog, but the text is still set and the dealer
		// still gets the talk trigger.
		dialog.SetActive(reactivate);
		dialog.GetComponentInChildren<Text>(true).text = text;
		dealer.SetTrigger("talk");
	}
}
