/*
 * Failure panel: SetReason writes a message for the losing status, and OnRestart fades to black,
 * then restarts the level from inside the fade's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelFailed : UIPanel
{
    [SerializeField] private Text reason;

    public void OnRestart()
    {
        // The level info is read before the fade starts and is used later, inside its callback.
        var info = The.Gameplay.World.Info;
        Debug.Log("Level failed: " + info.currentLevel + " (" + info.type + ")");
        
        UIFader.Instance
            .Fade(Color.black, 1f, () =>
            {
                // Level types without a case here do nothing extra before the restart.
                switch (info.type)
                {
                    case Level.Type.Normal:
                        break;
                    // Boss levels drop the tracked enemies before reloading.
                    // Normal levels are reloaded untouched.
                    case Level.Type.NormalBoss:
                    {
                        The.Tracker.Enemies.Clear();
                        break;
                    }
                }
                Gameplay.Restart();
            });
    }

    /// <summary>
    /// A status that matches none of these cases leaves the reason text as it was.
    /// </summary>
    public void SetReason(ObjectivesTracker.Status status)
    {
        switch (status)
        {
            case ObjectivesTracker.Status.LostWrongKill:
                reason.text = "An important objective was killed!";
                break;
            case ObjectivesTracker.Status.LostKilled:
                reason.text = "You were killed!";
                break;
            case ObjectivesTracker.Status.LostEsacped:
                reason.text = "You didn't complete the level objective!";
                break;
            // Win leaves the reason text unchanged.
            case ObjectivesTracker.Status.Win:
                break;
        }
    }
}
