/*
 * Base for seated vehicles. Awake indexes the inspector-set seats by type and marks the vehicle
 * alive, and the seat queries then answer whether actors can board, which seat to take and whether
 * to wait for a driver. The array and the map hold the same SeatData objects, so reserving a seat
 * through either shows in both. Map-based checks need Awake to have run first. Subclasses supply
 * exit, engine and pathfinder-bounds behavior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using UnityEngine;

public abstract class Vehicle : MonoBehaviour
{
	public bool Driving
	{
		get
		{
			return this._driving;
		}
	}

	protected virtual void Awake()
	{
		MeshRenderer componentInChildren = base.GetComponentInChildren<MeshRenderer>();
		if (componentInChildren)
		{
			// Initial bounds are the world-space bounds of the first mesh renderer found on this
			// object or its children, and stay at their default when none exists.
			this._initialBounds = componentInChildren.bounds;
		}
		// Seats are looked up by type; of two seats of one type, the later one is kept.
		this.seatMap = new Dictionary<Vehicle.Seats, Vehicle.SeatData>();
		foreach (Vehicle.SeatData seat in this.seats)
		{
			this.seatMap[seat.type] = seat;
		}
		this._alive = true;
	}

	protected bool AllReady()
	{
		for (int i = 0; i < this.seats.Length; i++)
		{
			// Returns on the first seat whose occupant has reacted and clears that flag, so
			// repeated calls report each reaction once.
			if (this.seats[i].takenBy.reacted)
			{
				this.seats[i].takenBy.reacted = false;
				return true;
			}
		}
		return false;
	}

	public bool HasFreeSeats()
	{
		// Checks the map rather than the array, so a seat hidden by a duplicate type is not
		// counted; a vehicle that is no longer alive never has free seats.
		return this.seatMap.Any((KeyValuePair<Vehicle.Seats, Vehicle.SeatData> seat) => !seat.Value.reserved) && this._alive;
	}

	public Vehicle.SeatData FindSeat(bool ignoreDriver = false)
	{
		for (int i = 0; i < this.seats.Length; i++)
		{
			// With ignoreDriver set, driver seats are skipped; seats are tried in array order and
			// the first unreserved one wins, or null is returned if none is free.
			if (!ignoreDriver || this.seats[i].type != Vehicle.Seats.Driver)
			{
				if (!this.seats[i].reserved)
				{
					return this.seats[i];
				}
			}
		}
		return null;
	}

	public Vehicle.SeatData FindSeat(Vehicle.Seats wantedSeat)
	{
		for (int i = 0; i < this.seats.Length; i++)
		{
			if (this.seats[i].type == wantedSeat && !this.seats[i].reserved)
			{
				return this.seats[i];
			}
		}
		return null;
	}

	protected virtual bool HasDriver()
	{
		foreach (KeyValuePair<Vehicle.Seats, Vehicle.SeatData> keyValuePair in this.seatMap)
		{
			if (keyValuePair.Value.reserved && keyValuePair.Key == Vehicle.Seats.Driver)
			{
				return true;
			}
		}
		return false;
	}

	public bool ShouldWaitForDriver()
	{
		// True when the vehicle is full or not alive, its driver seat is reserved, and it is not
		// yet driving.
		return !this.IsVehicleAvailable() && this.HasDriver() && !this.Driving;
	}

	/// <summary>
	/// A vehicle can be boarded while it is intact and has a seat left.
	/// </summary>
	public bool IsVehicleAvailable()
	{
		return this.HasFreeSeats();
	}

	public virtual bool ShouldLeaveWhileDrive()
	{
		return false;
	}

	/// <summary>
	/// Asks the pathfinder to rescan the ground the vehicle covers.
	/// </summary>
	protected virtual void UpdateGraph(Bounds bounds)
	{
		AstarPath.active.UpdateGraphs(bounds);
	}

	/// <summary>
	/// The vehicle reached the end of its way: whoever rides in it gets away.
	/// </summary>
	protected virtual void OnArrived()
	{
		foreach (Vehicle.SeatData seat in this.seats)
		{
			// Empty seats and dead occupants are skipped.
			if (seat.takenBy && seat.takenBy.IsAlive())
			{
				seat.takenBy.OnVehicleArrived();
			}
		}
	}

	public abstract void ForceExit();

	protected abstract Bounds PathFinderBounds();

	public abstract void ToggleEngine(bool on);

	public Vehicle.SeatData[] seats;

	public float higherSeat;

	protected Dictionary<Vehicle.Seats, Vehicle.SeatData> seatMap;

	protected bool _alive;

	protected Bounds _initialBounds;

	protected bool _driving;

	public enum Seats
	{
		Auto,
		Driver,
		Passanger,
		Behind_Driver,
		Behind_Passanger
	}

	[Serializable]
	public class SeatData
	{
		public bool RemoveFromSeat()
		{
			// Without an occupant nothing changes and false is returned; with one, the seat is
			// freed and the occupant's vehicle link cleared, though takenBy keeps its reference.
			if (this.takenBy)
			{
				this.reserved = false;
				this.takenBy.ownedVehicle = null;
				return true;
			}
			return false;
		}

		public string GetTriggerForSeat(bool enter = true)
		{
			// Driver and Behind_Driver count as left side and driver role, and every other type as
			// right side and passenger role, so an entering Behind_Driver gives "Go To Left Seat
			// Enter Driver".
			string side = this.IsLeft() ? "Left" : "Right";
			string action = enter ? "Enter" : "Exit";
			string role = this.type != Vehicle.Seats.Driver && this.type != Vehicle.Seats.Behind_Driver ? "Passanger" : "Driver";
			return "Go To " + side + " Seat " + action + " " + role;
		}

		public bool IsLeft()
		{
			if (this.type != Vehicle.Seats.Driver)
			{
				return this.type == Vehicle.Seats.Behind_Driver;
			}
			return true;
		}

		public string GetTriggerForKill()
		{
			if (this.IsLeft())
			{
				return "Driver_Side_Death_Killed";
			}
			return "Passanger_Side_Death_Killed";
		}

		public float GetStand(bool enter)
		{
			Vector3 seatPosition = this.seat.transform.position;
			Vector3 doorPosition = this.door.transform.position;
			// Distance is symmetric, so the result is the seat-to-door distance for either value
			// of enter.
			return Vector3.Distance(enter ? seatPosition : doorPosition, enter ? doorPosition : seatPosition);
		}

		public void OpenDoor()
		{
			// A seat with no door has none to open, as CloseDoor.
			if (!this.door) return;
			MonoBehaviour componentInChildren = this.door.GetComponentInChildren<Door>();
			if (componentInChildren)
			{
				Door component = componentInChildren.GetComponent<Door>();
				component.ToggleState(true);
			}
		}

		public void CloseDoor()
		{
			if (this.door)
			{
				Door componentInChildren = this.door.GetComponentInChildren<Door>();
				if (componentInChildren)
				{
					Door component = componentInChildren.GetComponent<Door>();
					component.ToggleState(false);
				}
			}
		}

		public Vehicle.Seats type;

		public Transform seat;

		public Transform door;

		[HideInInspector]
		public bool reserved;

		[HideInInspector]
		public Actor takenBy;
	}
}
