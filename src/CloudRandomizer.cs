using System.Collections.Generic;
using UnityEngine;

public class CloudRandomizer : MonoBehaviour
{
	private void OnEnable()
	{
		GameEvents.onPlayerCreated += OnPlayerAdded;
	}

	private void OnDisable()
	{
		GameEvents.onPlayerCreated -= OnPlayerAdded;
	}

	/// <summary>
	/// The child clouds are lined up one behind another, each at its own height and distance; they all drift at one random speed.
	/// </summary>
	private void Start()
	{
		_transform = transform;
		CloudSpeed = Random.Range(CloudMovementSpeedRandomizer.x, CloudMovementSpeedRandomizer.y);
		clouds = new List<GameObject>();
		float distance = 0f;
		foreach (Transform cloud in _transform)
		{
			distance += Random.Range(CloudDistanceBetweenRandomizer.x, CloudDistanceBetweenRandomizer.y);
			cloud.localPosition = new Vector3(cloud.localPosition.x, Random.Range(CloudHeightRandomizer.x, CloudHeightRandomizer.y), distance);
			clouds.Add(cloud.gameObject);
		}
	}

	private void OnPlayerAdded(Player player)
	{
		PlayerLocation = player.transform;
		targetToLookAt = Camera.main.transform;
	}

	/// <summary>
	/// The clouds keep around the player, drift sideways and face the camera.
	/// </summary>
	private void Update()
	{
		if (PlayerLocation != null) _transform.position = PlayerLocation.position;
		foreach (GameObject cloud in clouds)
		{
			cloud.transform.localPosition += Vector3.right * (CloudSpeed * Time.deltaTime);
			if (targetToLookAt != null) cloud.transform.LookAt(targetToLookAt);
		}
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
