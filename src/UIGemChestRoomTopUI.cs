using UnityEngine;
using UnityEngine.UI;

// Token: 0x020000DB RID: 219
public class UIGemChestRoomTopUI : MonoBehaviour
{
	// Token: 0x040004B1 RID: 1201
	public UIChestRoomNewGun newGunUI;

	/// <summary>
	/// Readies the top UI for a visit of the room: the new-gun popup starts closed.
	/// </summary>
	public void LoadContent()
	{
		newGunUI.gameObject.SetActive(false);
	}
}
