/// <summary>
/// Movement modes: walking around, patrolling, or standing still.
/// </summary>
public enum MovementType
{
	WalkingAround,
	Patrolling,
	Standing
}
