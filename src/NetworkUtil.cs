using UnityEngine;

/// <summary>
/// Whether the device is online, as the shop asks before a purchase.
/// </summary>
public class NetworkUtil
{
	public static readonly NetworkUtil singleton = new NetworkUtil();

	public bool IsConnected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
