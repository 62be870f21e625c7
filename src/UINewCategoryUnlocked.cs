/*
 * Announces a newly opened shooting mode: Init picks the automatic or explosive icon, loads the
 * text keyed by the mode's name plus "_unlocked" (for example Automatic_unlocked), and returns the
 * panel for chaining.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINewCategoryUnlocked : UIPanel
{
    [SerializeField] private Sprite automatic, explosive;
    [SerializeField] private Image icon;
    [SerializeField] private Text text;
    [SerializeField] private Transform weaponSpot;

    public UINewCategoryUnlocked Init(ShootingMode mode)
    {
        icon.sprite = mode == ShootingMode.Automatic ? automatic : explosive;
        text.text = SayKit.Get(mode + "_unlocked");

        return this;
    }
    
}
