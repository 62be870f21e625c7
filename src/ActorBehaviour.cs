using System;
using System.Collections.Generic;

/// <summary>
/// The behaviours an actor runs, in order, in each mental state, as its spot sets them.
/// </summary>
[Serializable]
public class ActorBehaviour
{
	public List<BaseBehaviour> calm;

	public List<BaseBehaviour> confused;

	public List<BaseBehaviour> alerted;
}
