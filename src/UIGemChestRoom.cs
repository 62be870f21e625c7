/*
 * Runs a room of suitcases bought with gems or cash, plus a progress bar of epic parts that
 * unlocks guns. Show calls Init, which takes the slots from the scene, links _purchases to the
 * saved purchase list, reads the gun table from remote config, and then picks the target gun and
 * draws the bar. A tap goes through FingerDown to a suitcase's Open, whose callback refreshes the
 * currencies and saves. Parts from ads go through AddParts, which either moves the bar or, once
 * the requirement is met, unlocks the gun and shows a popup; closing the popup resets the count.
 * Hide writes the purchase list back to the save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lean.Touch;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UIGemChestRoom : UIPanel
{
    [SerializeField] private WatchAdButton watchAd;
    [SerializeField] private Transform weapon;
    [SerializeField] private Transform progress;
    [SerializeField] private UISlicedProgress slicedProgress;
    [SerializeField] private Text partsCollected;
    [SerializeField] private UIGemChestRoomSuitcase[] suitcases;
    [SerializeField] private GameObject blocker;
    [SerializeField] private Animator dealer;
    [SerializeField] private GameObject epicReward;
    [SerializeField] private GameObject comingSoon;
    [SerializeField] private GameObject weaponPrize;
    [SerializeField] private Text adValue;
    [SerializeField] private Text dealerText;
    [SerializeField] private Text weaponNameText;
    /// <summary>
    /// These are edited in the scene. LoadConfig wraps this list, and Init gives the slot at each
    /// position to the suitcase at the same position.
    /// </summary>
    [SerializeField] private List<Config.Slot> slots;

    private UIGemChestRoomTopUI _topUI;
    private Config _config;
    /// <summary>
    /// Init sets this to the save's own list, so entries a suitcase's Open adds to the save appear
    /// here too.
    /// </summary>
    private List<int> _purchases;
    private GunTable _gunTable;
    /// <summary>
    /// SetGun chooses the gun currently worked toward and its part requirement; _required is the
    /// bar's denominator.
    /// </summary>
    private Gun.Type _gun;
    private int _required;
    private int _collected;
    private bool _canCollect;
    /// <summary>
    /// Keeps CheckUnlock from running twice before CloseNewGun clears it.
    /// </summary>
    private bool _weaponUnlocked;

    /// <summary>
    /// Holds the requirement for each gun in remote-config order. SetGun and CheckPopupAvailability
    /// take the first entry whose requirement is met, so that order decides which gun is picked.
    /// </summary>
    [Serializable]
    public struct GunTable
    {
        public List<Data> data;

        [Serializable]
        public struct Data
        {
            public Gun.Type gun;
            public int requirement;
        }
    }

    public class Config
    {
        public List<Slot> slots;

        [Serializable]
        public class Slot
        {
            public int[] rewards;
            public int[] costs;
        }
    }

    private UIChestRoomNewGun _weaponUI;
    private Tween _textTween;

    private void OnEnable()
    {
        _textTween.PlayForward();
        LeanTouch.OnFingerDown += FingerDown;
        StartCoroutine(GenerateRewards());
    }

    private void OnDisable()
    {
        _textTween.Rewind();
        LeanTouch.OnFingerDown -= FingerDown;
    }

    public override void Show()
    {
        Init();
    }

    private void Init()
    {
        LoadConfig();

        var inventory = Var.save;

        var save = inventory.GetGemChestRoom();
        save.OnUnlocked();
        _purchases = save.purchases;

        _topUI = FindObjectOfType<UIGemChestRoomTopUI>();
        _topUI.LoadContent();
        _weaponUI = _topUI.newGunUI;

        for (var index = 0; index < suitcases.Length; index++)
        {
            // Suitcases past the configured slot count are left as the scene set them.
            if (index >= _config.slots.Count) break;

            var suitcase = suitcases[index];
            // Purchase ids start at 30: suitcase 0 gets 30 and suitcase 2 gets 32. Only suitcase 0
            // is given gems; the rest use cash.
            var newId = 30 + index;
            var slot = _config.slots[index];
            suitcase.Set(slot, newId, index == 0);
        }

        watchAd.LoadContent();

        // The remote config lists the guns as "Type:requirement" pairs separated by commas.
        var room = The.Resources.remoteConfig.epic_chest_room_guns;

        if (!string.IsNullOrEmpty(room))
        {
            // Each comma-separated part is split at ':'. The trimmed name is parsed into Gun.Type
            // and the number becomes the requirement, so Name:25 needs 25 parts. An unknown name
            // or a bad number throws.
            _gunTable = new GunTable
            {
                data = room.Split(',').Select(e => e.Split(':')).Select(p => new GunTable.Data
                {
                    gun = (Gun.Type)Enum.Parse(typeof(Gun.Type), p[0].Trim()),
                    requirement = int.Parse(p[1])
                }).ToList()
            };
        }

        // The parts collected so far are the save's; the bar and the gun follow them.
        _collected = inventory.arsenal.epic_parts;
        // SetGun has to run before UpdateProgress, which divides by _required.
        SetGun();
        UpdateProgress(0f);
        CheckPopupAvailability(_gunTable);
        // Watching the ad adds the remote-configured number of parts through OnRewarded.
        watchAd.Setup("gem_chest_room_parts", () => OnRewarded(The.Resources.remoteConfig.epic_chest_room_parts_ad_rewards));
    }

    private void OnAdWatch()
    {
        Var.SaveGame();
    }

    public void AllowCollecting()
    {
        _canCollect = true;
    }

    private void SetGun()
    {
        // Picks the first entry whose requirement is met, or the last entry if none is. With
        // entries (A,10) then (B,30), 15 parts picks A with 10 required, while 5 parts meets
        // neither and falls to B with 30. The table needs at least one entry.
        foreach (var data in _gunTable.data)
        {
            if (_collected >= data.requirement)
            {
                _gun = data.gun;
                _required = data.requirement;
                return;
            }
        }

        _gun = _gunTable.data[^1].gun;
        _required = _gunTable.data[^1].requirement;
    }

    private void TryToUnlock()
    {
        // The popup opens only when it isn't already showing.
        if (_weaponUI && !_weaponUI.gameObject.activeSelf)
        {
            _weaponUI.Display(The.Resources.GetGunData(_gun), CloseNewGun);
        }

        CheckPopupAvailability(_gunTable);
    }

    private void CheckPopupAvailability(GunTable table)
    {
        // The loop hides the name for each unmet entry; at the first met entry it shows that
        // entry's name and stops. weaponPrize shows only if some entry was met. With an empty
        // table the prize hides and the name is left as it was.
        var weaponDefault = true;
        foreach (var gun in table.data)
        {
            if (_collected >= gun.requirement)
            {
                weaponNameText.text = gun.gun.ToString();
                weaponNameText.gameObject.SetActive(true);
                weaponDefault = false;
                break;
            }

            weaponNameText.gameObject.SetActive(false);
        }

        weaponPrize.SetActive(!weaponDefault);
    }

    public void OnRewarded(int parts)
    {
        AddParts(parts);
    }

    public void AddParts(int count)
    {
        // For example, 8 of 10 collected plus 3 gives 11, which reaches _required, so the screen
        // is blocked and the unlock runs a second later. Below the requirement only the bar
        // animates. The save is written in both cases.
        _collected += count;

        if (_collected >= _required)
        {
            ToggleBlock(true);
            DOVirtual.DelayedCall(1f, CheckUnlock);
        }
        else
        {
            UpdateProgress();
        }

        Var.save.arsenal.epic_parts = _collected;
        Var.SaveGame();
    }

    private void ToggleBlock(bool block)
    {
        // The blocker and the weapon model appear and disappear together during the unlock
        // sequence.
        blocker.SetActive(block);
        weapon.gameObject.SetActive(block);
    }

    private void CloseNewGun()
    {
        ToggleBlock(false);
        _weaponUnlocked = false;
        // Display hands CloseNewGun to the popup afresh each time, so nothing stays subscribed.

        if (_collected >= _required)
            _collected = 0;
        Var.save.arsenal.epic_parts = _collected;

        UpdateProgress(0f);
        DOVirtual.DelayedCall(.3f, () => SetGun());
    }

    private void CheckUnlock()
    {
        if (_weaponUnlocked)
            return;

        // The gun is the player's from now on.
        _weaponUnlocked = true;
        // An existing save entry for the gun is reused; otherwise a new one with empty lists is
        // created before it is marked unlocked.
        var gun = Var.save.arsenal.guns.Find(g => g.type == _gun);
        if (gun == null)
        {
            gun = new GunSave { type = _gun, attachments = new List<string>(), skins = new List<int>(), unlocked_parts = new List<int>() };
            Var.save.arsenal.guns.Add(gun);
        }
        gun.unlocked = true;
        Var.SaveGame();
        _weaponUI.Display(The.Resources.GetGunData(_gun), CloseNewGun);
    }

    private void FingerDown(LeanFinger finger)
    {
        // A tap on a closed suitcase buys it: its price, in gems or cash, is taken before it opens; without
        // enough, it only shakes.
        if (_canCollect && !finger.IsOverGui
            && Physics.Raycast(Camera.main.ScreenPointToRay(finger.ScreenPosition), out RaycastHit hit)
            && hit.collider.GetComponentInParent<UIGemChestRoomSuitcase>() is UIGemChestRoomSuitcase suitcase
            && suitcase.CanBeOpened())
        {
            // Reached only when taps are allowed, the finger is off the GUI, a ray from the main
            // camera hits a collider under a suitcase, and that suitcase is still closed.
            var price = suitcase.GetPrice();
            if ((suitcase.IsGems() ? Var.save.gems : Var.save.cash) < price)
            {
                suitcase.Shake();
                return;
            }

            if (suitcase.IsGems())
                Var.save.AddGems(-price);
            else
                Var.save.AddCash(-price);
            suitcase.Open(OnOpened);
            return;
        }

        // Any other tap that lands on the GUI while collecting is allowed hides the gameplay UI;
        // taps elsewhere do nothing.
        if (!finger.IsOverGui
            || !_canCollect)
            return;

        UIController.Get.Hide(UI.Gameplay);
    }

    public override void Hide()
    {
        var inventory = Var.save;
        var save = inventory.GetGemChestRoom();
        // _purchases is the save's own list: a copy keeps this visit's purchases through the Clear.
        _purchases = new List<int>(_purchases);
        save.purchases.Clear();
        save.purchases.AddRange(_purchases);

        Var.SaveGame();
        base.Hide();
    }

    /// <summary>
    /// An opened suitcase's reward has been added: the counters and the save follow.
    /// </summary>
    private void OnOpened(int index)
    {
        // The suitcase has already added its reward to the save. These calls refresh the gem and
        // cash counters, and OnAdWatch writes the save.
        The.Currency.GetCurrency(UICurrencies.Types.Gems).UpdateCurrency();
        The.Currency.GetCurrency(UICurrencies.Types.Cash).UpdateCurrency();
        OnAdWatch();
    }

    private IEnumerator GenerateRewards()
    {
        // Started from OnEnable, so taps are ignored for the first half second. Unity stops this
        // coroutine if the panel is disabled during the wait.
        blocker.SetActive(false);

        yield return new WaitForSeconds(.5f);
        AllowCollecting();
    }

    private void LoadConfig()
    {
        _config = new Config();

        // The scene sets the slots: the suitcases' rewards and costs.
        _config.slots = slots;
    }

    private int GetValue(int amount, int[] costs)
    {
        // Returns amount plus the cost of each slot position i whose purchase id 30 + i is in
        // _purchases. Each match is removed from _purchases, which is the saved list while Init's
        // link holds. For example, costs {5, 8} with purchases {31} gives amount + 8 and leaves
        // purchases empty.
        var sum = 0;
        for (var i = 0; i < costs.Length; i++)
        {
            var cost = costs[i];
            for (var j = 0; j < _purchases.Count; j++)
            {
                if (_purchases[j] == 30 + i)
                {
                    sum += cost;
                    _purchases.Remove(_purchases[j]);
                    break;
                }
            }
        }

        return amount + sum;
    }

    public void FlyReward(GameObject obj, int index, int max)
    {
        // Moves obj through the positions of children 1 to 4 of this transform. Each leg starts
        // one shared random delay of 0 to 0.3 s after the previous leg ends. Legs last 0.25 s, and
        // the last one 0.5 s. With a delay of 0.1 the legs start at 0.1, 0.45, 0.8 and 1.15 s.
        var latestT = 0f;
        var delay = Random.Range(0, 0.3f);

        Action finishFlying = () => FinishFlying(obj);

        for (var i = 0; i < 4; i++)
        {
            var next = transform.GetChild(i + 1).position;
            var duration = i == 3 ? 0.5f : 0.25f;

            var temp = latestT + delay;
            latestT = temp + duration;

            bool end = i == 3;

            DOVirtual.Float(0f, 1f, duration, f =>
            {
                if (obj)
                {
                    // Lerping from the current position rather than a fixed start makes each leg
                    // ease toward its target, arriving when f reaches 1.
                    obj.transform.position = Vector3.Lerp(obj.transform.position, next, f);

                    // On the last leg, cleanup and the bar's punch are scheduled 0.1 s later.
                    // FinishFlying destroys obj, after which the obj check stops the updates.
                    if (end)
                    {
                        DOVirtual.DelayedCall(0.1f, finishFlying.Invoke);
                        DOVirtual.DelayedCall(0.1f, Blink);
                    }
                }
            }).SetDelay(temp);
        }
    }

    private void Blink()
    {
        progress.DOPunchScale(Vector3.one * 0.2f, 0.3f);
    }

    private void FinishFlying(GameObject obj)
    {
        if (obj)
            Destroy(obj);

        var inventory = Var.save;
        // The bar follows the saved part count rather than the in-memory one.
        _collected = inventory.arsenal.epic_parts;

        UpdateProgress();
    }

    private void UpdateProgress(float time = .3f)
    {
        // The ratio is clamped to a full bar: 5 of 20 gives 0.25 and 25 of 20 gives 1. Running
        // tweens are killed first so a new fill doesn't compete with an old one.
        var ratio = Mathf.Min((float)_collected / _required, 1f);

        slicedProgress.DOKill();
        progress.DOKill();

        // An empty count shrinks both bars over 0.3 s whatever time is given, then restores the
        // sliced bar's scale with a zero fill. progress stays flattened on x until a later fill
        // resets it.
        if (ratio <= 0)
        {
            DOTween.Sequence()
                .Append(slicedProgress.transform.DOScale(Vector3.zero, 0.3f))
                .Join(progress.DOScale(new Vector3(0, 1, 0), 0.3f))
                .OnComplete(() =>
                {
                    slicedProgress.Ratio = 0f;
                    slicedProgress.transform.localScale = Vector3.one;
                });
        }
        else
        {
            slicedProgress.transform.localScale = Vector3.one;
            progress.transform.localScale = Vector3.one;

            slicedProgress.DOFill(ratio, time);
            progress.DOScale(new Vector3(ratio, 1, 0), time);
        }

        // Shows collected over required, for example "5/20".
        partsCollected.text = $"{_collected}/{_required}";
    }

    public void GunsToString()
    {
        Debug.Log("Columns");
        // Logs each table entry as "Type: requirement".
        for (var i = 0; i < _gunTable.data.Count; i++)
        {
            var data = _gunTable.data[i];
            Debug.Log($"{data.gun}: {data.requirement}");
        }
    }

    private void OnOutlineLoaded(GameObject prefab)
    {
        // The weapon field is replaced by the new instance, which sits under the previous weapon
        // transform.
        weapon = Instantiate(prefab, weapon).transform;
    }
}
