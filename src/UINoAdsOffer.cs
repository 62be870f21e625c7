using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UINoAdsOffer : UIPanel
{
    [SerializeField] private Text price;

    public override void Show()
    {
    }

    private void ShowNoConnection()
    { 
        LocalDataSaver.Instance.ShownNoAdsOfferLastTime = 
            LocalDataSaver.Instance.Level;
        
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
            LocalDataSaver.Instance.NoAdsOfferIndex += 1;
        }
        
        Hide();
        if(success)
        {
            // After a purchase the level-complete buttons are refreshed one frame later.
            StartCoroutine(WaitFrame(() =>
            {
                UIManager.Instance.Show<UILevelCompleted>()
                    .SetButton(LevelGeneratorManager.Instance.levelInfo);
            }));
        }
    }
}
