/*
 * A suitcase in the gem chest room that can be bought once. Set fills its price, reward and look
 * from a slot. The room's tap handler asks CanBeOpened, GetPrice and IsGems, takes payment, and
 * then calls Open. Open records the purchase, grants the reward, and one second later spawns a
 * reward object and reports back. SaveOffset and LoadOffset copy the local position to and from
 * the room's saved offsets, with indexToSave choosing the field.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using Random = UnityEngine.Random;

public class UIGemChestRoomSuitcase : MonoBehaviour
{
    [SerializeField] private TextMeshPro cost;
    [SerializeField] private TextMeshPro reward;
    [SerializeField] private SpriteRenderer iconRend;
    [SerializeField] private MeshRenderer rend;
    [SerializeField] private Texture gemsTex;
    [SerializeField] private Texture cashTex;
    [SerializeField] private Sprite cashIcon;
    [SerializeField] private Sprite gemsIcon;
    [SerializeField] private Transform rewardIcon;
    [SerializeField] private GameObject rewardPrefab;
    [SerializeField] private Transform spawnPoint;
    [SerializeField] private GemChestRoomRewardOffset offsets;
    /// <summary>
    /// Selects the saved offset field: 0 head, 1 body, 2 between rows, 3 on row, 4 snap. Any other
    /// value makes SaveOffset and LoadOffset do nothing.
    /// </summary>
    [SerializeField] private int indexToSave;
    private bool _opened;
    private Animator _animator;
    private UIGemChestRoom.Config.Slot _slot;
    private static string click_negative;
    private int _index;
    private bool _gems;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    public void SaveOffset()
    {
        var inventory = Var.save;
        var room = inventory.GetGemChestRoom();
        var ofs = room.offsets;

        switch (indexToSave)
        {
            case 0:
                ofs.head = transform.localPosition;
                break;
            case 1:
                ofs.body = transform.localPosition;
                break;
            case 2:
                ofs.offsetBeetweenRows = transform.localPosition;
                break;
            case 3:
                ofs.offsetOnRow = transform.localPosition;
                break;
            case 4:
                ofs.snap = transform.localPosition;
                break;
        }
    }

    public void LoadOffset()
    {
        var inventory = Var.save;
        var room = inventory.GetGemChestRoom();
        var ofs = room.offsets;

        var rotation = transform.localEulerAngles;
        switch (indexToSave)
        {
            case 0:
                transform.localPosition = ofs.head;
                break;
            case 1:
                transform.localPosition = ofs.body;
                break;
            case 2:
                transform.localPosition = ofs.offsetBeetweenRows;
                break;
            case 3:
                transform.localPosition = ofs.offsetOnRow;
                break;
            case 4:
                transform.localPosition = ofs.snap;
                // Only the snap case also sets the yaw, from the saved snap rotation, keeping the
                // current x and z angles.
                rotation.y = ofs.snapRotation;
                transform.localEulerAngles = rotation;
                break;
        }
    }

    public void Reposition(int index)
    {
        offsets.Reposition(index, reward.transform.parent, rewardIcon, iconRend.transform, cost, reward);
    }

    public void Set(UIGemChestRoom.Config.Slot slot, int index, bool gems)
    {
        _slot = slot;
        _gems = gems;
        _index = index;

        // index is the purchase id, 30 + the suitcase's place, which indexes the slot's arrays.
        var amount = slot.rewards[index - 30];
        // A slot without a positive reward hides the suitcase, so it can never be tapped or
        // bought.
        if (amount <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        var costValue = slot.costs[index - 30];

        cost.text = costValue.ToString();
        // The reward text uses "N0", so 12500 shows with the current culture's group separator.
        // The icon narrows as the text widens: a preferred width of 40 gives an x scale of 2 − 40
        // / 2 × 0.01 = 1.8.
        reward.text = amount.ToString("N0");
        rewardIcon.localScale = new Vector3(2f - reward.preferredWidth / 2f * .01f, 1f, 1f);

        iconRend.sprite = gems ? gemsIcon : cashIcon;
        rend.material.mainTexture = gems ? gemsTex : cashTex;

        const int indByOne = 1;
        // The texture shifts one whole unit on x per place, so place 2 gives an offset of (2, 0).
        rend.material.mainTextureOffset = new Vector2((index - 30) * indByOne, 0f);
    }

    public void Open(Action<int> callback)
    {
        // Marking the suitcase opened first makes later taps and Shake ignore it.
        _opened = true;

        _animator.SetTrigger("open");

        var inventory = Var.save;
        var data = inventory.GetGemChestRoom();
        // The purchase id goes into the saved list that the room's Hide rewrites.
        data.purchases.Add(_index);

        // The reward is paid at once; the spawned object and the callback follow one second later.
        var value = _slot.rewards[_index - 30];

        if (_gems)
        {
            inventory.AddGems(value);
        }
        else
        {
            inventory.AddCash(value);
        }

        DOVirtual.DelayedCall(1f, () => SpawnReward());
        DOVirtual.DelayedCall(1f, () => callback.Invoke(_index));
    }

    public bool CanBeOpened()
    {
        return !_opened;
    }

    public int GetPrice()
    {
        // The price comes from the same slot position as the reward.
        return _slot.costs[_index - 30];
    }

    public bool IsGems()
    {
        return _gems;
    }

    public void Shake()
    {
        if (_opened) return;
        iconRend.transform.DOShakePosition(.5f, 0.03f, 40, 90);
    }

    public void SpawnReward()
    {
        var chest = Instantiate(rewardPrefab);
        chest.transform.position = spawnPoint.position;
        chest.transform.rotation = spawnPoint.rotation;
        // Adds a random yaw of 0 to 180 degrees about the world up axis.
        chest.transform.Rotate(Vector3.up, Random.Range(0, 180f));
    }
}
