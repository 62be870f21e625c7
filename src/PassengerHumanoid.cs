/// <summary>
/// A Humanoid that only rides along in a vehicle: the AI director neither alerts it nor counts
/// it as escaped.
/// </summary>
public class PassengerHumanoid : Humanoid
{
}
