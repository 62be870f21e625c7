/*
 * Bit flags from 2 upward; no member is 0 or 1.
 */
using System;

[Flags]
public enum ShootingMode
{
    Sniper = 1 << 1,
    Automatic = 1 << 2,
    Explosive = 1 << 3
}
