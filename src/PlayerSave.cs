using System;

/// <summary>
/// A fresh save starts with ints at 0 and bools false, so progress is zero and nothing is unlocked.
/// Renaming a field drops its stored value.
/// </summary>
[Serializable]
public class PlayerSave
{
	public int skin_unlock_progress;

	public int skin_epic_unlock_progress;

	public bool assault_type_unlocked;

	public bool explosive_type_unlocked;

	public bool no_ads_offer_displayed;
}
