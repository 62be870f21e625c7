using System;

/// <summary>
/// A weapon's attachment slots, one per Upgrade.Type: whether the slot is open and what is fitted.
/// </summary>
[Serializable]
public class AttachmentSlot
{
    public bool[] open = new bool[Enum.GetValues(typeof(Upgrade.Type)).Length];

    public AttachmentData.Type[] fitted = new AttachmentData.Type[Enum.GetValues(typeof(Upgrade.Type)).Length];

    public AttachmentData.Type this[int slot]
    {
        get { return fitted[slot]; }
        set { fitted[slot] = value; }
    }

    public bool this[Upgrade.Type upgrade]
    {
        get { return open[(int)upgrade]; }
    }
}
