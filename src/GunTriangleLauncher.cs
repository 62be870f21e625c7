using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent is inherited from Gun, so this also needs a Rigidbody.
/// </summary>
public class GunTriangleLauncher : Gun
{
    public List<ILockable> destinations;

    //Polymorphism Refactor
    /// <summary>
    /// The launcher's projectile splits towards the destinations it holds.
    /// </summary>
    public override GameObject GetPlayerBullet(Vector3 position)
    {
        GameObject bullet = base.GetPlayerBullet(position);
        bullet.GetComponent<SplittingProjectile>().splitterEnemies = destinations;
        return bullet;
    }
}
