/*
 * Keeps an integer health count that damage lowers unless invincible, and counts as alive only
 * while above zero. Nothing clamps it, so it can drop below zero or rise past maxHealth.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int maxHealth = 10;
    public int currentHealth = 10;
    public float headshotMultiplier = 2;
    public System.Action<int> onDamaged;
    /// <summary>
    /// While true, damage takes nothing off.
    /// </summary>
    public bool invincible;

    public void ResetHealthTo(int health)
    {
        currentHealth = health;
    }
    
    public void AddHealth(int value)
    {
        currentHealth += value;
    }

    public int OnDamage(int damage)
    {
        if (!invincible)
            currentHealth -= damage;
        return currentHealth;
    }

    /// <summary>
    /// With no hitbox a hit takes exactly 1; a head hit is scaled and then truncated, so 3 damage
    /// at a multiplier of 2 takes 6, and at 1.5 takes 4.
    /// </summary>
    public int OnDamage(int damage, Hitbox? box)
    {
        if (!invincible)
            currentHealth -= (int)(box == null? 1 : box == Hitbox.Head? damage*headshotMultiplier : damage);
        return currentHealth;
    }

    public bool IsAlive()
    {
        return currentHealth > 0;
    }

    public float Percentage()
    {
        return (float)currentHealth / maxHealth;
    }

    public void Kill()
    {
        currentHealth = 0;
    }
}
