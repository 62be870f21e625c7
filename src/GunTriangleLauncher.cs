using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// RequireComponent is inherited from Gun, so this also needs a Rigidbody.
/// </summary>
public class GunTriangleLauncher : Gun
{
    public List<ILockable> destinations;

    //Polymorphism Refactor
    public override GameObject GetPlayerBullet(Vector3 position)
    {
        return null;
    }
}
