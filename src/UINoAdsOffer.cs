using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UINoAdsOffer : UIPanel
{
    [SerializeField] private Text price;

    public override void Show()
    {
        ShowOffer();
    }

    /// <summary>
    /// Opens the offer when it is due: not owned, from the config's level on, and the config's number of levels
    /// after it last showed.
    /// </summary>
    public static void ShowIfDue()
    {
        var config = The.Resources.remoteConfig;
        int level = Var.save.level;
        if (!Purchaser.Instance.NoAds && level >= config.ui_no_ads_offer_level
            && level - Var.save.player.no_ads_offer_last_level >= config.ui_no_ads_offer_old_user_cooldown)
        {
            UIController.Get.Show(UI.NoAdsOffer);
        }
    }

    private void ShowOffer()
    { 
        Var.save.player.no_ads_offer_last_level = 
            Var.save.level;
        // Kept at once, as the scene (and the save with it) is reloaded for the next level.
        Var.SaveGame();
        
        base.Show();
            
        Banner.Instance.Hide();
    }
    
    public void OnBuy()
    {
        Purchaser.Instance.BuyNoAdsOffer(RefreshPurchase);
    }
    /// <summary>
    /// Purchases are rechecked and the offer index advances only on success. The panel hides either
    /// way.
    /// </summary>
    private void RefreshPurchase(bool success)
    {
        if (success)
        {
            Purchaser.Instance.CheckPurchases();
            Banner.Instance.Show();
            Var.save.player.no_ads_offer_index += 1;
        }
        
        Hide();
        if(success)
        {
            // After a purchase the level-complete buttons are refreshed one frame later.
            StartCoroutine(WaitFrame(() =>
            {
                UIController.Get.ShowAndReturn<UILevelCompleted>(UI.LevelCompleted)
                    .SetButton(Var.completedLevelInfo);
            }));
        }
    }
}
