using UnityEngine;
using UnityEngine.UI;

// Token: 0x020000CC RID: 204
public class UIChestRoomTop : MonoBehaviour
{
	// Token: 0x0400043B RID: 1083
	public UIChestRoomNewGun newGunPopup;

	// Token: 0x0400043C RID: 1084
	public GameObject button;
}
