using System;
using UnityEngine;
using UnityEngine.UI;

public class UIObjectivesWindow : UIPanel
{
    // show objectives in our panel

    [SerializeField] private Transform objectives;
    [SerializeField] private Text objText;

    public override void Show()
    {
        // The level's objective: kill every enemy the tracker counted.
        objectives.GetComponentInChildren<UIObjectiveElement>(true).SetData((int)World.FeatureType.KillEnemies, The.Tracker.GetInitialEnemies().Total());
        // On level 1 the player is invincible while the start tutorial is up.
        if (Var.save.level == 1)
        {
            The.Director.GetPlayer().Health.invincible = true;
            // Show tutorial
            if (UITutorial.ContainsTutorial(
                UITutorial.TutorialType.Start, out var tut) && !tut.IsShown)
            {
                UIController.Get.ShowAndReturn<UITutorial>(UI.Tutorial)
                    .Init(UITutorial.TutorialType.Start,
                        () => {
                            StartCoroutine(WaitFrame(() =>
                            {
                                // After the tutorial closes, one frame later, the tutorial is
                                // marked shown. UILevelCompleted is deactivated while base.Show
                                // runs and re-enabled afterwards if it was open. The player is no longer
                                // invincible.
                                tut.IsShown = true;
                                The.Director.GetPlayer().Health.invincible = false;
                                var levelCompleted = UIController.Get.GetPanel<UILevelCompleted>(UI.LevelCompleted);
                                bool wasOpen = levelCompleted.gameObject.activeSelf;
                                levelCompleted.gameObject.SetActive(false);
                                base.Show();
                                levelCompleted.gameObject.SetActive(wasOpen);
                            })); 
                            
                        },
                        true);
            }
            else
            {
                // Without the tutorial, invincibility is cleared and the tutorial is marked shown.
                The.Director.GetPlayer().Health.invincible = false;
                if (UITutorial.ContainsTutorial(
                    UITutorial.TutorialType.Start, out tut) && !tut.IsShown)
                    tut.IsShown = true;
                
                base.Show();
            }
        }
        else
        {
            base.Show();
        }
        
    }

    public override void Hide()
    {
        base.Hide();
    }
}
