/*
 * Boss kinds, with Invalid as the zero default value.
 */
using UnityEngine;

public enum Bosses
{
	Invalid,
	YellowBoss,
	HawaiiBoss,
	PunkBoss
}
