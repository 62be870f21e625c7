/*
 * Runs a list of UnityEvents in order when the object is shot or caught in a blast. It fires only
 * once unless repeatable lets it fire again.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Object = UnityEngine.Object;

public class HittableHazard : HittableObject, IExplodable
{
    [SerializeField] private int health = 1;
    [SerializeField] private bool repeatable;
    [SerializeField] private List<UnityEvent> actions;

    private bool _activated;

    /// <summary>
    /// This replaces the base hit, so no hit effect is spawned.
    /// </summary>
    public override void OnHit(Projectile.HitData data)
    {
        Activate();
    }

    public override void OnExplosion(Explosive.ExplosionData data)
    {
        Activate();
    }

    private void Activate()
    {
        if (_activated && !repeatable)
            return;

        _activated = true;

        foreach (UnityEvent action in actions)
        {
            action.Invoke();
        }
    }
}
