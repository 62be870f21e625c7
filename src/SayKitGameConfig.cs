/*
 * Serializable flat record of tuning values for gameplay, ads, upgrades, chests, drones, skins and
 * UI, with no logic of its own. Field names stay snake_case, so they match keys by name when a
 * serializer fills them. Fields have no initializers, so an instance made with new holds 0, 0f and
 * null until filled.
 */
using System;

[Serializable]
public class SayKitGameConfig
{
    /// <summary>
    /// Switches like this are ints, not bools, so reading code decides which values mean on;
    /// nothing here limits them to 0 and 1.
    /// </summary>
    public int taptic_enabled;
    public int taptic_initial_value;
    public int taptic_on_railgun_snap;

    public int debug_enabled;
    public int interstitial_min_level;

    public float controls_ios_sensitivity;
    public float controls_android_sensitivity;
    public float controls_shoot_delay;
    public float controls_side_scroll_speed;
    public float controls_reload_time;

    public float physics_bullet_speed;
    public float physics_recoil_power;
    public float physics_hit_force;
    public float physics_recoil_regain_speed;

    public int cinematic_kill_cam;

    /// <summary>
    /// A min/max pair; nothing in this class checks that the min is at most the max.
    /// </summary>
    public float enemy_accuracy_rng_min;
    public float enemy_accuracy_rng_max;

    public int level_completed_rewards_for_kill;
    public int level_completed_rewards_for_headshot;

    /// <summary>
    /// Several settings are single strings holding lists or tables; this class stores the raw text
    /// and parses none of it.
    /// </summary>
    public string upgrades_ui_buyable_order;
    public string upgrades_ui_watch_ad_order;
    public string upgrades_min_max;
    public string upgrades_prices;
    public int upgrades_popup_display_cooldown;
    public int upgrades_popup_min_level;

    public int settings_blood_enabled;
    public int settings_music_enabled;

    public int player_health;
    public int upgrades_initial_bullet_count;

    public string worlds_structure;

    public string levels_general;
    public string levels_new_set;
    public string levels_automatic;
    public string levels_bosses;
    public string levels_explosive;

    public int levels_new_level_cooldown;

    public int ui_level_completed_skins_enabled;
    public int ui_level_completed_skins_increase;
    public int ui_level_completed_skins_initial;
    public int ui_level_completed_skins_limit;

    public int levels_sniper_variation_cooldown;
    public int levels_sniper_variation_min_level;

    public int level_completed_rewards_for_boss;

    public int rate_popup_level;

    public int saykit_banner_enabled;

    public string gems_purchase_values;
    public string cash_purchase_values;

    public float upgrades_offer_time;
    public int upgrades_offer_reward;
    public int upgrades_offer_first_appear;
    /// <summary>
    /// Named as a random range but kept as text, so its bounds come only from whatever parses the
    /// string.
    /// </summary>
    public string upgrades_offer_cooldown_rng;

    public float gameplay_enemies_alerted_state_fallback_time;

    public int saykit_promo_min_level;
    public float upgrades_exit_button_delay;

    public int dynamic_quality;

    public string upgrades_category_order;
    public string chest_room_cash_rewards;
    public string chest_room_unlockables;
    public int chest_room_extra_cash_rng_max;

    public float gameplay_minimum_fall_distance;

    public int ui_guns_button_min_level;
    public int ui_shop_button_min_level;
    public int ui_no_ads_button_min_level;

    public int ui_no_ads_offer_level;
    public int ui_no_ads_offer_old_user_cooldown;

    public int gameplay_key_cooldown;
    public int gameplay_key_first_level;

    public float gameplay_bazooka_zoom_fov;

    public int force_quality_setting;

    public int gameplay_explosion_shake_enabled;

    public int ui_cash_offer_reward;
    public int ui_cash_offer_min_level;
    public int ui_cash_offer_cooldown;
    public int ui_show_suggested_purchases;

    /// <summary>
    /// Timer and value are separate floats; their units and ranges are not set by this class.
    /// </summary>
    public float gameplay_slowdown_timer;
    public float gameplay_slowdown_value;

    public float gameplay_assault_shoot_delay;

    public float controls_sensitivity_settings_offset;

    public int drone_gems_box_reward;
    /// <summary>
    /// A reward and a separate visual figure, so the shown amount need not equal the granted one.
    /// </summary>
    public int drone_gems_box_reward_visual;
    public int drone_first_level;
    public int drone_after_shot_cooldown;
    public int drone_after_skip_cooldown;
    public int epic_chest_room_parts_ad_rewards;
    public string epic_chest_room_guns;
    public int epic_chest_room_phone_cooldown;
    public int epic_chest_room_phone_first_level;
    public int gameplay_pilot_extra_health;
    public float gameplay_camera_extra_y_for_drone;
    public float gameplay_max_zoom_wa2000;
    public int drone_tracking_enabled;
    public float gameplay_win_state_delay;
    /// <summary>
    /// Sits beside debug_enabled as a second int switch; this class sets no rule for which one
    /// wins.
    /// </summary>
    public int debug_fully_disabled;
    public int epic_chest_room_coming_soon_requirement;

    public int phone_old_user_cooldown;

    public string settings_quality_text;

    public int drone_old_user_cooldown;

    public int gameplay_bullet_holes_enabled;

    public string chest_room_gem_rewards;
    /// <summary>
    /// Paired with chest_room_gem_rewards; nothing here ties the two strings to the same number of
    /// entries.
    /// </summary>
    public string chest_room_gem_rewards_chances;

    public float gameplay_boss_health_multiplier;

    public int epic_skins_price;

    public string skins_config;

    /// <summary>
    /// These four mirror the ui_level_completed_skins fields for epic skins, as separate values
    /// that can differ.
    /// </summary>
    public int ui_level_completed_epic_skins_enabled;
    public int ui_level_completed_epic_skins_increase;
    public int ui_level_completed_epic_skins_initial;
    public int ui_level_completed_epic_skins_limit;
}
