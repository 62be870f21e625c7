/*
 * Points this object's Canvas at the main camera when one exists.
 */
using UnityEngine;

public class WorldCanvas : MonoBehaviour
{
	void Awake()
	{
		if( Camera.main == null ) return;

		GetComponent<Canvas>().worldCamera = Camera.main;
	}
}
