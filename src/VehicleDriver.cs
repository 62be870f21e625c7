using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;

public class VehicleDriver
{
	/// <summary>
	/// [Optional] lets callers omit onEntered, which then arrives as null.
	/// </summary>
	public void Enter(bool animate, [Optional] Action onEntered)
	{
	}

	public void UnreserveVehicle()
	{
	}

	public void ReserveSeat(Vehicle.SeatData seat)
	{
	}

	public bool IsDriving()
	{
		return false;
	}

	public void Exit(Action onExit)
	{
	}

	public void Constrain(bool hook)
	{
	}

	private void OpenVehicleDoor(bool takeSeat, [Optional] Action onComplete)
	{
	}

	/// <summary>
	/// Delay defaults to 0.3; an omitted onComplete arrives as null.
	/// </summary>
	public void FallOff([Optional] Action onComplete, float delay = 0.3f)
	{
	}

	public Vehicle vehicle;

	public Vehicle.SeatData seat;

	private bool _driving;

	private Actor _actor;
}
