using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's custom analytics events. No analytics SDK is linked, so an event goes to the log.
/// </summary>
public static class Analytics
{
	public static void CustomEvent(string name, Dictionary<string, object> data)
	{
		Debug.Log("[Analytics] " + name + ": " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));
	}
}
