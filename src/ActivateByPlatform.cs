/*
 * Hides its GameObject at start on platforms it does not suit: with android set it stays only on
 * Android or iOS, otherwise mobile hides it.
 */
using UnityEngine;

public class ActivateByPlatform : MonoBehaviour
{
	public bool android = true;

	void Start ()
	{
		if( android ) {
			if( Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer )
				gameObject.SetActive( false );
		} else {
			if( Var.IsMobile() )
				gameObject.SetActive( false );
		}
	}
}
