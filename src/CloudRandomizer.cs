using System.Collections.Generic;
using UnityEngine;

public class CloudRandomizer : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Start()
	{
	}

	private void OnPlayerAdded(Player player)
	{
	}

	private void Update()
	{
	}

	private Transform targetToLookAt;

	private Transform PlayerLocation;

	private List<GameObject> clouds;

	public Vector2 CloudMovementSpeedRandomizer = new Vector2(1f, 3f);

	/// <summary>
	/// In this pair and the next, x is greater than y, so each runs from high to low.
	/// </summary>
	public Vector2 CloudHeightRandomizer = new Vector2(-1f, -1.25f);

	public Vector2 CloudDistanceBetweenRandomizer = new Vector2(-30f, -40f);

	private float CloudSpeed;

	private Transform _transform;
}
