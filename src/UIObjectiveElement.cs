using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIObjectiveElement : MonoBehaviour
{
    [SerializeField] private Sprite gunSprite;
    [SerializeField] private Image img;
    [SerializeField] private Text objective;
    [SerializeField] private GameObject numbers;
    [SerializeField] private Text amountText;
    
    public void SetData(int feature, int amount)
    {
        try
        {
            // Features 5 to 7 show a gun icon instead of numbers.
            if (feature > 4 && feature < 8)
            {
                switch ((World.FeatureType) feature)
                {
                    case World.FeatureType.ShootWith:
                    {
                        objective.text = "Shoot enemies ";
                        // amount is treated as a 1-based gun index, and 0 also maps to 0. For
                        // example, amount 3 reads GetGunElements()[2].
                        var amountImage = (amount == 0 ? amount : amount - 1);
                        img.sprite =  GunManager.Instance.GetGunElements()[amountImage].Icon;

                        break;
                    }

                    case World.FeatureType.ShootWithMagazine:
                        objective.text = "Shoot enemies ";
                        break;
                }

                numbers.SetActive(false);
                img.gameObject.SetActive(true);
            }
            else
            {
                switch ((World.FeatureType) feature)
                {
                    case World.FeatureType.KillEnemies:
                        objective.text = "Kill enemies ";

                        break;
                    case World.FeatureType.Survive:
                        objective.text = "Survive ";
                        break;
                    case World.FeatureType.Headshots:
                        objective.text = "Headshot enemies ";
                        break;
                }

                numbers.SetActive(true);
                img.gameObject.SetActive(false);
            }
            
            UpdateAmount(amount);
        }
        catch (Exception e)
        {
            // Bad objective data is reported rather than thrown, so the window still opens.
            CrashlyticsManager.Exception(e);
        }
    }

    private void UpdateAmount(int amount)
    {
        StartCoroutine(SideRoutine.Lerp(value =>
        {
            // Counts from -1 up to amount, formatted as a float.
            amountText.text = Mathf.Lerp(-1, amount, value)
                .ToString();
        }, 0.6f));
    }
}
