using System;

[Serializable]
public partial class Cooldowns
{
	/// <summary>
	/// epic defaults to false, so the one-argument call uses the non-epic track.
	/// </summary>
	public int GetSkinUnlockIndex(Gun.Type gun, bool epic = false)
	{
		return (epic ? epic_skin_unlock_indexes : skin_unlock_indexes).GetOrDefault(gun);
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
	/// The super-boss schedule: the levels it comes at, the stage reached, and the levels until
	/// and between its visits.
	/// </summary>
	public int super_boss_level;

	public int super_boss_infinite_level;

	public int super_boss_stage;

	public int super_boss_cooldown;

	public int super_boss_distance;

	/// <summary>
	/// Two records of the same type, one for regular skins and one for epic skins.
	/// </summary>
	public Cooldowns.SkinUnlockIndex skin_unlock_indexes;

	public Cooldowns.SkinUnlockIndex epic_skin_unlock_indexes;

	/// <summary>
	/// The next skin to unlock for each gun.
	/// </summary>
	[Serializable]
	public class SkinUnlockIndex : SerializableDictionary<Gun.Type, int>
	{
	}
}
