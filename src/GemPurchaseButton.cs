/*
 * Drives one shop button that sells a product either for gems from the save or through an in-app
 * purchase. On enable, ButtonInit finds the UIGemShop, sets the suggested highlight, then queries
 * ProductConfig to fill the "Amount" and "PricePanel/Text" labels. Purchase runs only while
 * connected. The gems path deducts from Var.save directly. The cash path hands the product id to
 * PurchaseMonitor, whose callback ConfirmPurchase logs analytics and grants through the shop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;
using TMPro;

public class GemPurchaseButton : MonoBehaviour
{
    public enum CurrencyType
    {
        Gems, Cash
    }
    public CurrencyType currencyType;

    UIGemShop gemShop;
    private RectTransform rt;
    public Image lighten;

    private Text priceText;
    private TextMeshProUGUI amountText;

    private Transform _bg;
    public bool suggested;


    /// <summary>
    /// These two strings select the product in ProductConfig.Query and the suggestion in
    /// UIGemShop.IsSuggested.
    /// </summary>
    [SerializeField] string configString;
    [SerializeField] string configKey;
    public int amount;

    private void OnEnable()
    {
        ButtonInit();
    } 
    public void ButtonInit()
    {
        // gemShop and rt must be assigned before SuggestedCheck, which reads both.
        gemShop = FindObjectOfType<UIGemShop>();
        rt = GetComponent<RectTransform>();


        SuggestedCheck();

        // The first argument is true only for Cash buttons.
        var c = ProductConfig.singleton.Query(currencyType == CurrencyType.Cash, configString, configKey);

        if (currencyType == CurrencyType.Gems)
        {
            // An empty gems field defaults to 100, and any other text must parse as an integer or
            // int.Parse throws.
            var text = c.gems == "" ? "100" : c.gems;
            SetAmount(int.Parse(text));  
        }
         


        // Both currency types show the queried cash string as their price label.
        if (currencyType == CurrencyType.Gems)
        {
            SetPrice(c.cash);
        }
        if (currencyType == CurrencyType.Cash)
        {
            SetPrice(c.cash); 
        }
    }


    void SetPrice(string value)
    {
        // Transform.Find returns null for a missing child, so the button needs a "PricePanel"
        // child with a "Text" child.
        _bg = transform.Find("PricePanel");
        priceText = _bg.Find("Text").GetComponent<Text>();

        priceText.text = value;
    }

    void SetAmount(int value)
    {
        amount = value;

        amountText = transform.Find("Amount").GetComponent<TextMeshProUGUI>();

        // For example, 500 is shown as "x500".
        amountText.text = "x"+value.ToString();
    }

    public void Purchase()
    {
        // While offline, a tap does nothing on either path.
        if (NetworkUtil.singleton.IsConnected())
        {
                if (currencyType == CurrencyType.Gems)
                {
                    var c = ProductConfig.singleton.Query(false, configString, configKey);

                    // For example, with 250 gems saved and need 100, the balance becomes 150; with
                    // 80 saved, nothing is deducted and the shop shows "Not enough gems".
                    var need = c.gems == "" ? 100 : int.Parse(c.gems);

                    if (Var.save.gems >= need)
                    {
                        Var.save.gems -= need;
                        // The currency display is refreshed after the save value changes so that
                        // the shown balance matches.
                        The.Currency.GetCurrency(UICurrencies.Types.Gems).UpdateCurrency();
                        gemShop.ShowFreebie("acquired gems!");
                        // The logged amount is the price label text that ButtonInit filled.
                        Analytics.CustomEvent("purchase_attempted", new Dictionary<string, object>
                        {
                            { "success", true},
                            { "type", currencyType.ToString()},
                            { "amount", priceText.text}
                        });
                    }
                    else
                    {
                        gemShop.ShowFreebie("Not enough gems");
                    }
                }

                if (currencyType == CurrencyType.Cash)
                {
                    // ConfirmPurchase receives the purchase result and the product key.
                    PurchaseMonitor.singleton.InitiatePurchase(
                        ProductConfig.singleton.Query(true, configString, configKey).id,
                        (s, key) => ConfirmPurchase(s, key), ShowNoConnection); 
                } 
        }
        
    }

    void ConfirmPurchase(bool success, string key)
    {
        // A failed purchase is logged, raises onPurchaseFailed with its key and returns before
        // anything is granted.
        if (success == false)
        { 
            Analytics.CustomEvent("purchase_attempted", new Dictionary<string, object>
            {
                { "success", false},
                { "type", currencyType.ToString()},
                { "amount", priceText.text}
            });
            GameEvents.onPurchaseFailed(key);
            return;
        }

        foreach (var c in ProductConfig.singleton.products)
        {
            // This parses as (c.key == key) == false, so only products matching the purchased key
            // are logged.
            if (c.key == key == false)
                continue;
            
            // The iap event is sent only when the cash string parses as a float, for example
            // "4.99" becomes 4.99, with the currency code lowercased.
            if (float.TryParse(c.cash, out var cash))
            {
                var currency = c.currencyCode.ToLowerInvariant();
                Analytics.CustomEvent("iap", new Dictionary<string, object>
                {
                    { "level", Var.save.level }, { "price", (double)cash }, { "currency", currency }, { "product", key }
                });
            }
        } 
         
        // The grant happens after the loop whether or not any analytics event was sent.
        gemShop.Purchase(key, 1);
    }

    void ShowNoConnection()
    {
        

        // The currency view needs at least two animators, each with a "connection" state.
        gemShop.currencyView.animators[0].Play("connection");
        gemShop.currencyView.animators[1].Play("connection");

        UIController.Get.noConnection.SetActive(true);
    }

    public void SuggestedCheck()
    {
        // The result is kept in suggested for other code to read.
        var found = gemShop.IsSuggested(configString, out var config);
        suggested = found;

        if(currencyType == CurrencyType.Cash)
        {
            if (found)
            {
                // A zero-duration DOFade sets the highlight's alpha at once.
                lighten.DOFade(1, 0f);
            }
            else
            {
                lighten.DOFade(0, 0f);
                // Non-suggested cash buttons return here, keeping their size and text colour.
                return;
            }


            // rt is assigned in ButtonInit, so calling this before it skips the resize.
            if (rt != null)
            {
                if(currencyType == CurrencyType.Cash)
                    rt.DOSizeDelta(new Vector2(920.0f, 220.0f), 0);

                rt.DOSizeDelta(new Vector2(1000.0f, 392.0f), 0);
            }


            // Suggested cash buttons get their amount text set to opaque white at once.
            var amount = transform.Find("Amount").GetComponent<TextMeshProUGUI>();
            amount.DOColor(new Vector4(1, 1, 1, 1), 0);

            var icon = transform.Find("Icon").GetComponent<Image>();
        }
        else
        {
            // Gem buttons only toggle the highlight, with no resize or recolour.
            if(found)
                lighten.DOFade(1, 0);
            else
                lighten.DOFade(0, 0);
        }
    }
}
