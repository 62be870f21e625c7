using System;
using UnityEngine;

/// <summary>
/// Actor's path follower: walks its transform straight to a destination at speed, facing the way
/// it goes, and tells when it starts and stops moving.
/// </summary>
public class Mover : MonoBehaviour
{
	public float speed;

	public Action onStartMoving = delegate { };

	public Action onStopMoving = delegate { };

	private Vector3 _destination;

	private bool _moving;

	public void MoveTo(Vector3 destination)
	{
		_destination = destination;
		if (!_moving)
		{
			_moving = true;
			onStartMoving();
		}
	}

	public void Stop()
	{
		if (!_moving)
		{
			return;
		}
		_moving = false;
		onStopMoving();
	}

	private void Update()
	{
		if (!_moving)
		{
			return;
		}
		Vector3 direction = _destination - transform.position;
		direction.y = 0f;
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(direction);
		}
		transform.position = Vector3.MoveTowards(transform.position, _destination, speed * Time.deltaTime);
		if (transform.position == _destination)
		{
			Stop();
		}
	}
}
