using Unity;
using UnityEngine;
using UnityEngine.UI;

public class UILevelFailed : UIPanel
{
    [SerializeField] private Text reason;

    public void OnRestart()
    {
        var info = WorldManager.Instance.WorldInfoFor(LevelGeneratorManager.Instance.levelInfo.worldId);
        // The failure is reported before the transition starts.
        AdSdk.Instance.AnalyticsLevelFailed(LocalDataSaver.Instance.LevelPurchasePrice, info.objKill);
        
        UIManager.Instance.Show<UIInterstitialTransition>()
            .Init(() =>
            {
                switch (GameManager.LevelData.type)
                {
                    case World.Level.Type.Normal:
                        break;
                    // Boss levels clear the enemies of every ally and enemy wave before reloading.
                    // Normal levels are reloaded untouched.
                    case World.Level.Type.NormalBoss:
                    {
                        for (int i = 0; i < GameManager.LevelData.allyWaves.Length; i++)
                        {

                            var wave = GameManager.LevelData.allyWaves[i];
                            
                            wave.enemies.Clear();
                        }
                        for (int i = 0; i < GameManager.LevelData.enemyWaves.Length; i++)
                        {

                            var wave = GameManager.LevelData.enemyWaves[i];
                            
                            wave.enemies.Clear();
                        }
                        break;
                    }
                }
                // Every level type reloads the scene.
                SceneSwitcher.Instance.Reload();
            });
    }

    public void SetReason(ObjectivesTracker.Status status)
    {
        switch (status)
        {
            case ObjectivesTracker.Status.Killed:
                reason.text = "An important objective was killed!";
                break;
            case ObjectivesTracker.Status.NotEnough:
                reason.text = "You didn't complete the level objective!";
                break;
            // Success leaves the reason text unchanged.
            case ObjectivesTracker.Status.Success:
                break;
        }
    }
}
