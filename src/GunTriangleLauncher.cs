using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// RequireComponent is inherited from Gun, so this also needs a Rigidbody.
/// </summary>
public class GunTriangleLauncher : Gun
{
    public List<ILockable> destinations;

    //Polymorphism Refactor
    /// <summary>
    /// The launcher's projectile splits towards the destinations it holds, else the level's lockable targets.
    /// </summary>
    public override GameObject GetPlayerBullet(Vector3 position)
    {
        GameObject bullet = base.GetPlayerBullet(position);
        // Without destinations handed in, the shot splits towards the lockable targets of the level.
        bullet.GetComponent<SplittingProjectile>().splitterEnemies = destinations ?? FindObjectsOfType<MonoBehaviour>().OfType<ILockable>().ToList();
        return bullet;
    }
}
