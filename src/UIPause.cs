/*
 * Pause panel: game time stops while it is enabled; Resume hides it and Home restarts with a fade.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPause : UIPanel
{
    private void OnEnable()
    {
        Time.timeScale = 0f;
    }

    private void OnDisable()
    {
        Time.timeScale = 1f;
    }

    public void Resume()
    {
        Hide();
    }

    public void Home()
    {
        Gameplay.RestartWithFade();
    }
}
