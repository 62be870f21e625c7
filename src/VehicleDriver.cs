using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;

public class VehicleDriver
{
	/// <summary>
	/// The actor takes the seat of the vehicle at once (reserved), and boards it with Enter.
	/// </summary>
	public VehicleDriver(Actor actor, Vehicle vehicle, Vehicle.SeatData seat)
	{
		this._actor = actor;
		this.vehicle = vehicle;
		this.ReserveSeat(seat);
	}

	/// <summary>
	/// [Optional] lets callers omit onEntered, which then arrives as null. Animated, the actor
	/// boards through the opening door; otherwise it is seated at once.
	/// </summary>
	public void Enter(bool animate, [Optional] Action onEntered)
	{
		Action seated = delegate
		{
			this._driving = this.seat.type == Vehicle.Seats.Driver;
			onEntered?.Invoke();
		};
		if (animate)
		{
			this.OpenVehicleDoor(true, seated);
			return;
		}
		this.Constrain(true);
		seated();
	}

	public void UnreserveVehicle()
	{
		this.seat.RemoveFromSeat();
	}

	public void ReserveSeat(Vehicle.SeatData seat)
	{
		this.seat = seat;
		seat.reserved = true;
		seat.takenBy = this._actor;
		this._actor.ReserveSeat(this.vehicle, seat);
	}

	public bool IsDriving()
	{
		return this._driving;
	}

	/// <summary>
	/// The actor leaves through the door, stands beside it and gives the seat up.
	/// </summary>
	public void Exit(Action onExit)
	{
		this._driving = false;
		this.OpenVehicleDoor(false, delegate
		{
			this.Constrain(false);
			this._actor.transform.position = this.seat.door.position;
			this.UnreserveVehicle();
			onExit?.Invoke();
		});
	}

	/// <summary>
	/// Hooked, the actor sits in its seat and rides with the vehicle; unhooked, it is free again.
	/// </summary>
	public void Constrain(bool hook)
	{
		if (hook)
		{
			this._actor.transform.SetParent(this.seat.seat, false);
			this._actor.transform.localPosition = Vector3.zero;
			this._actor.transform.localRotation = Quaternion.identity;
			return;
		}
		this._actor.transform.SetParent(null, true);
	}

	/// <summary>
	/// Opens the seat's door, and half a second later closes it, seating the actor first when
	/// takeSeat is set.
	/// </summary>
	private void OpenVehicleDoor(bool takeSeat, [Optional] Action onComplete)
	{
		this.seat.OpenDoor();
		DOVirtual.DelayedCall(0.5f, delegate
		{
			if (takeSeat)
			{
				this.Constrain(true);
			}
			this.seat.CloseDoor();
			onComplete?.Invoke();
		});
	}

	/// <summary>
	/// Delay defaults to 0.3; an omitted onComplete arrives as null. The actor is thrown out
	/// without the door, after delay seconds, and gives the seat up.
	/// </summary>
	public void FallOff([Optional] Action onComplete, float delay = 0.3f)
	{
		DOVirtual.DelayedCall(delay, delegate
		{
			this._driving = false;
			this.Constrain(false);
			this.UnreserveVehicle();
			onComplete?.Invoke();
		});
	}

	public Vehicle vehicle;

	public Vehicle.SeatData seat;

	private bool _driving;

	private Actor _actor;
}
