using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x020000DB RID: 219
public class UIGemChestRoomTopUI : MonoBehaviour
{
	// Token: 0x040004B1 RID: 1201
	public UIChestRoomNewGun newGunUI;
}
