/*
 * Static Action fields form a global publish/subscribe hub: other code attaches handlers with +=
 * and raises an event by invoking the field. Each field starts as an empty delegate, so invoking
 * it with no subscribers does nothing instead of throwing a NullReferenceException. The fields are
 * static, so they belong to the type rather than to any instance of this component, and handlers
 * stay attached until removed with -=.
 */
using System;
using UnityEngine;

// Token: 0x0200003B RID: 59
public class GameEvents : MonoBehaviour
{
	/// <summary>
	/// Assigning any of these fields with = rather than += replaces every attached handler,
	/// including the empty default.
	/// </summary>
	public static Action<Projectile, Vector3, bool> onHit = delegate { };

	public static Action<Actor> onActorKilled = delegate { };

	public static Action<Actor> onActorCreated = delegate { };

	public static Action<Enemy, EnemySpot> onEnemyCreated = delegate { };

	public static Action<Player> onPlayerCreated = delegate { };

	public static Action<Gun> onWeaponUpdated = delegate { };

	public static Action<Player, Projectile.HitData> onPlayerKilled = delegate { };

	public static Action<Player, Projectile.HitData> onPlayerHit = delegate { };

	public static Action<Actor> onActorEscaped = delegate { };

	public static Action<ObjectivesTracker.Status, ObjectivesTracker.StatusData> onGameStatusChanged = delegate { };

	public static Action onGameReady = delegate { };

	public static Action<Vector3> onExplosion = delegate { };

	public static Action onReloaded = delegate { };

	public static Action<ObjectivesTracker> onObjectivesUpdated = delegate { };

	public static Action onAdWatched = delegate { };

	public static Action<Humanoid> onHumanTakeDamage = delegate { };

	public static Action<float> onSlowMo = delegate { };

	public static Action<ITrackable> onTrackableCreated = delegate { };

	public static Action<ITrackable> onTrackableDestroyed = delegate { };

	public static Action<bool> onSoundChanged = delegate { };

	/// <summary>
	/// The product key of a purchase that failed.
	/// </summary>
	public static Action<string> onPurchaseFailed = delegate { };
}
