using System;

[Serializable]
public partial class Cooldowns
{
	/// <summary>
	/// epic defaults to false, so the one-argument call uses the non-epic track.
	/// </summary>
	public int GetSkinUnlockIndex(Gun.Type gun, bool epic = false)
	{
		int result = default(int);
		return result;
	}

	public int upgrades_buyable;

	public int upgrades_ads;

	public int upgrades_visits;

	public int upgrades_cooldown;

	public int new_level_cooldown;

	public int sniper_variation_cooldown;

	public int skin_unlock_index;

	public int skin_epic_unlock_index;

	public int upgrades_offer_cooldown;

	public int upgrades_visit_for_config;

	public int no_ads_offer_cooldown;

	public int key_spawn_cooldown;

	public int chest_room_visits;

	public int cash_offer_cooldown;

	public int drone_cooldown;

	public int phone_cooldown;

	/// <summary>
	/// Two records of the same type, one for regular skins and one for epic skins.
	/// </summary>
	public Cooldowns.SkinUnlockIndex skin_unlock_indexes;

	public Cooldowns.SkinUnlockIndex epic_skin_unlock_indexes;
}
