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

	/// <summary>
	/// The level the no-ads offer was last shown at, and which offer shows next.
	/// </summary>
	public int no_ads_offer_last_level;

	public int no_ads_offer_index;

	public bool boss_readable;

	public int times_boss_skip;

	public int skins_for_headshots;

	public int skin_headshots;

	public Gun.Type current_skin_gun;

	public Gun.Type current_epic_skin_gun;
}
