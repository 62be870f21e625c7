/*
 * Quit confirmation panel: yes quits the application, no only hides the panel.
 */
using UnityEngine;

public class UIExit : UIPanel
{
	public void OnYes()
	{
		Application.Quit();
	}

	public void OnNo()
	{
		Hide();
	}
}
