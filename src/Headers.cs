/*
 * Header kinds; Currency is its only member, with value zero.
 */
using UnityEngine;

public enum Headers
{
	Currency
}
