/*
 * Fills one objective row. Codes 5 to 7 show an icon with no count, and the shooting case also
 * sets the gun sprite. All other codes show a label and a number that counts up over 0.6 seconds.
 * Any exception raised while filling the row is logged rather than thrown.
 */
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
            // Only codes 5, 6 and 7 take this branch; a code in it with no case keeps the current
            // text and sprite.
            if (feature > 4 && feature < 8)
            {
                switch ((World.FeatureType) feature)
                {
                    case World.FeatureType.ShootWith:
                    {
                        objective.text = "Shoot enemies ";
                        img.sprite = gunSprite;

                        break;
                    }

                    // The sprite is not set here, so the image keeps whatever sprite it already
                    // had.
                    case World.FeatureType.ShootWithMagazine:
                        objective.text = "Shoot enemies ";
                        break;
                }

                numbers.SetActive(false);
                img.gameObject.SetActive(true);
            }
            else
            {
                // Codes without a case here keep the previous label but still show the number.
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
            Debug.LogException(e);
        }
    }

    private void UpdateAmount(int amount)
    {
        DOVirtual.Float(0f, 1f, 0.6f, value =>
        {
            // Counts in whole numbers from 0 up to amount.
            amountText.text = Mathf.RoundToInt(Mathf.Lerp(0, amount, value))
                .ToString();
        }).SetUpdate(true); // the count ends while the start tutorial holds the game's time
    }
}
