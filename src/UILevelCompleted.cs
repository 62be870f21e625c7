using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using Progress = World.Progress;

/// <summary>
/// Level-complete panel. Show advances the super-boss schedule, picks the buttons, and decides
/// between an interstitial and the StackPlus tutorial.
/// </summary>
public class UILevelCompleted : UIPanel
{
    [SerializeField] private Text levelText;
    [SerializeField] private GameObject newSkinsText;

    [Header("Skins")]
    [SerializeField] private Text level;
    [SerializeField] private Text headshot;
    [SerializeField] private GameObject skins;
    [SerializeField] private Image skinFill;
    [SerializeField] private Text skinPercentage;
    [SerializeField] private GameObject bossBtn;
    [SerializeField] private GameObject nextBtn;
    [SerializeField] private Text bossReward;
    [SerializeField] private GameObject noThanks;
    [SerializeField] private Image skinIcon;
    [SerializeField] private Sprite assaultSkin;
    [SerializeField] private Sprite explodeSkin;

    [Header("Epic")]
    [SerializeField] private GameObject epicSkins;
    [SerializeField] private Image epicSmallFill;
    [SerializeField] private Image epicIcon;
    [SerializeField] private Sprite epicLargeSprite;

    private Action _comeBackAction;

    private bool _skinWillUnlock;
    private bool _epicSkinWillUnlock;
    private Gun.Type _skinGun, _epicSkinGun;
    
    public override void Show()
    {
        // Levels is zero-based, so CurrentLevel must be at least 1. For example, CurrentLevel 5
        // reads index 4.
        var info = LevelGeneratorManager.Instance
            .Levels[Progress.CurrentLevel - 1];
        
        // Both skin panels start hidden each time the panel opens.
        newSkinsText.SetActive(false);
        skins.SetActive(false);
        epicSkins.SetActive(false);

        ButtonSetup(info);
        
        // Fill level to next
        int add = 22;
        level.text = "Level " + (World.Progress.CurrentLevel - 1);
        // Reads, for example, "+22 " followed by the kill-objective name of the current world.
        levelText.text = "+" + add + " " 
                               + Utils.ObjectiveNameToText(World.FeatureTypeInfo.OfWorld(
                                  World.Progress.CurrentWorld).objKill);

        if (info.type == World.Level.Type.NormalBoss)
        {
            LocalDataSaver.Instance.bossReadable = true;
        }
        
        base.Show();
        
        if (info.type is World.Level.Type.SuperBoss or World.Level.Type.SuperBossInfinite)
        {
            // The schedule moves only when the completed level is the scheduled one, so other
            // levels never shift it.
            if (World.Progress.CurrentLevel == LocalDataSaver.Instance.LastBossSuperLevel 
                || World.Progress.CurrentLevel == LocalDataSaver.Instance.LastBossSuperInfNoClickableLevel)
            {
                // The stage cycles 0, 1, 2 and then wraps back to 0.
                var state = LocalDataSaver.Instance.SuperBossStage;
                state += 1;
                if (state >= 3)
                    LocalDataSaver.Instance.SuperBossStage = 0;
                else
                    LocalDataSaver.Instance.SuperBossStage = state;
                
                // SuperBoss levels move LastBossSuperLevel and infinite ones move the other
                // counter. Within a cycle the gap is SuperBossDistance. After the third stage
                // (state 3) it is SuperBossCooldown instead.
                if (GameManager.LevelData.type == World.Level.Type.SuperBoss)
                {
                    LocalDataSaver.Instance.LastBossSuperLevel
                        += (state >= 3) 
                            ? LocalDataSaver.Instance.SuperBossCooldown 
                            : LocalDataSaver.Instance.SuperBossDistance;
                }
                else
                {
                    LocalDataSaver.Instance.LastBossSuperInfNoClickableLevel
                        += (state >= 3) 
                            ? LocalDataSaver.Instance.SuperBossCooldown 
                            : LocalDataSaver.Instance.SuperBossDistance;
                }
            }
        }

        if (SceneSwitcher.Instance.InAGame)
        {
            // The StackPlus tutorial opens only after a Normal level, and only when
            // ShowInterstitial returns false.
            if (!AdSdk.Instance.ShowInterstitial(InterstitialAdSdk.Type.LevelEnd)
                && info.type == World.Level.Type.Normal)
            {
                // It opens one frame later, after this panel has finished showing.
                StartCoroutine(WaitFrame(() =>
                {
                    if (TutorialShower.Instance.ContainsTutorial(
                        UITutorial.TutorialType.StackPlus, out var tut) && !tut.IsShown)
                    {
                        UIManager.Instance.Show<UITutorial>()
                            .Init(UITutorial.TutorialType.StackPlus);
                        tut.IsShown = true;
                    }
                }));
                                
            }
            else
            {
                // Otherwise the tutorial is marked shown without being displayed, so it is not
                // offered again.
                if (TutorialShower.Instance.ContainsTutorial(
                    UITutorial.TutorialType.StackPlus, out var tut) && !tut.IsShown)
                    tut.IsShown = true;
            }
        }
    }
    
    /// <summary>
    /// Next appears only for Normal levels. No Thanks appears for NormalBoss only while
    /// TimesBossSkip is 0, 1 or 2.
    /// </summary>
    private void ButtonSetup(World.LevelInfo info)
    {
        nextBtn.SetActive(info.type == World.Level.Type.Normal );
        noThanks.SetActive(info.type == World.Level.Type.NormalBoss && LocalDataSaver.Instance.TimesBossSkip < 3);
        // Matches the 15 allies granted in OnBossReward.
        bossReward.text = "+15 Allies Killed";
    }

    /// <summary>
    /// Public entry for refreshing the buttons after the panel is already open.
    /// </summary>
    public void SetButton(World.LevelInfo info)
    {
        ButtonSetup(info);
    }
    
    private void UpdateTexts()
    {
        if (LocalDataSaver.Instance.SkinsForHeadshots > LocalDataSaver.Instance.SkinHeadshots)
        {
            // Remaining headshots, clamped to 1..9999. For example, 40 needed with 25 done shows
            // "15 Headshots". At or past the goal it shows 0.
            headshot.text = Mathf.Clamp(LocalDataSaver.Instance.SkinsForHeadshots - LocalDataSaver.Instance.SkinHeadshots, 1, 9999) + " Headshots";
        }
        else
        {
            headshot.text = "0 Headshots";
        }
    }

    private void FillAmount(Text text, int amount, float delay = .1f)
    {
        StartCoroutine(SideRoutine.Lerp(value =>
        {
            // The int cast truncates toward zero while the text counts up to amount.
            var val = (int) Mathf.Lerp(-1, amount, value);
            text.text = val.ToString();
        }, delay));
    }

    public void OnNext()
    {
        UIManager.Instance.Show<UIInterstitialTransition>().Init(() =>
        {
            // The come-back action runs before the next level is generated, inside the transition
            // callback.
            _comeBackAction?.Invoke();
            LevelGeneratorManager.Instance
                .GenerateLevel();
        });
    }

    /// <summary>
    /// True if any skin's saved count has reached its requirement; an empty list gives false. The
    /// save list is indexed by position i, so it must align with skins and be at least as long.
    /// </summary>
    private bool CheckSkinAvailability(Gun.Type type, List<int> skins)
    {
        return skins.Where((id, i) =>
        {
            var info = AssetDatabase.Instance.GetSkin(type, id);
            var save = LocalDataSaver.Instance.GunSkins(type, info.skinType)[i];
            return save.Count >= info.requirement;
        }).Any();
    }

    private void UpdateProgress()
    {
        int progress = GetProgress(false);

        // An unlocking skin's requirement is subtracted before the fill is shown.
        if (_skinWillUnlock)
            progress -= LocalDataSaver.Instance.GetCurrentSkinRequirement(false);

        SetupFill(skinIcon, skinFill, false, 
            LocalDataSaver.Instance.Cycle == 0 && LocalDataSaver.Instance.SkinProgress == 0);

        // First run only, with Cycle 0 and progress 0: a slower fill, then after 2.5s progress is
        // set to 15.
        bool isFirst = LocalDataSaver.Instance.Cycle == 0 &&
                       LocalDataSaver.Instance.SkinProgress == 0;
        
        StartCoroutine(ChangeFillAndText(skinFill, false, false,
            isFirst ? 0.7f : .6f,
            progress == 0 && !_skinWillUnlock,
            isFirst ? 2.5f : 0,
            isFirst ? (() =>
            {
                SetProgress(false, 15);
                // Re-entering is not a loop, because SkinProgress is now 15 and isFirst becomes
                // false.
                UpdateProgress();
            }) : (Action) null));

        if (_skinWillUnlock)
        {
            var info = AssetDatabase.Instance.GetSkin(_skinGun, LocalDataSaver.Instance.LastSkinId(_skinGun, false));
            // The first saved entry of this skin type is dropped before the progress is reset.
            LocalDataSaver.Instance.GunSkins(_skinGun, info.skinType).RemoveAt(0);
            
            var gun = GunManager.Instance.GetGun(_skinGun);
            // If the reward skin was already shown, UIUnlockSkin opens. Otherwise it is only
            // marked as shown.
            if (gun.IsRewardSkinShowedToUser())
            { // show newly unlocked skin
                UIManager.Instance.Show<UIUnlockSkin>()
                    .Init(_skinGun, info.skinType, LocalDataSaver.Instance.LastSkinId(_skinGun, false));
            }
            else
            { // skip showing 
                gun.ShowRewardSkinToUser();
            }

            // The requirement is read after the RemoveAt above.
            SetProgress(false, LocalDataSaver.Instance.GetCurrentSkinRequirement(false));
        }
    }
    
    /// <summary>
    /// Same unlock flow for the epic track, without the first-run fill.
    /// </summary>
    private void UpdateEpicProgress()
    {
        int progress = GetProgress(true);

        if (_epicSkinWillUnlock)
            progress -= LocalDataSaver.Instance.GetCurrentSkinRequirement(true);

        StartCoroutine(ChangeFillAndText(epicSmallFill, true, false, 0.6f, 
            progress == 0 && !_epicSkinWillUnlock));

        if (_epicSkinWillUnlock)
        {
            var info = AssetDatabase.Instance.GetSkin(_epicSkinGun, LocalDataSaver.Instance.LastSkinId(_epicSkinGun, true));
            LocalDataSaver.Instance
                .GunSkins(_epicSkinGun, info.skinType).RemoveAt(0);
            
            var gun = GunManager.Instance.GetGun(_epicSkinGun);
            if (gun.IsRewardSkinShowedToUser())
            { // show newly unlocked skin
                UIManager.Instance.Show<UIUnlockSkin>()
                    .Init(_epicSkinGun, info.skinType, LocalDataSaver.Instance.LastSkinId(_epicSkinGun, true));
            }
            else
            { // skip showing 
                gun.ShowRewardSkinToUser();
            }

            SetProgress(true, LocalDataSaver.Instance.GetCurrentSkinRequirement(true));
        }
    }

    private int GetProgress(bool epic) =>
        !epic ? LocalDataSaver.Instance.SkinProgress : LocalDataSaver.Instance.EpicSkinProgress;

    private void SetProgress(bool epic, int progress)
    {
        if (!epic)
            LocalDataSaver.Instance.SkinProgress = progress;
        else
            LocalDataSaver.Instance.EpicSkinProgress = progress;
    }

    /// <summary>
    /// Sprite index on the normal track: lucky explode 3, lucky 0, explode 2, otherwise 1. On the
    /// epic track: lucky 1, otherwise 0.
    /// </summary>
    private void SetupFill(Image icon, Image fill, bool epic, bool isFirst, bool changeText = false)
    {
        var gun = GunManager.Instance.GetGun(
            !epic ? LocalDataSaver.Instance.CurrentSkinGun
                : LocalDataSaver.Instance.CurrentEpicSkinGun
        );

        bool newGun = false;
        if (icon != null && fill != null)
        {
            
            if (!epic)
            {
                skinIcon.sprite = gun.PlayerSkins.ElementAt((int) LocalDataSaver.Instance.CurrentSkinGun).Value[
                    LocalDataSaver.Instance.LuckySkin
                        ? gun.PlayerSkins
                            .ElementAt((int) LocalDataSaver.Instance.CurrentSkinGun)
                            .Key.Explode
                            ? 3
                            : 0
                        : gun.PlayerSkins
                            .ElementAt((int) LocalDataSaver.Instance.CurrentSkinGun)
                            .Key.Explode
                            ? 2
                            : 1
                ].SkinIcon;

                // True when the current skin gun differs from the gun GetUnseenGun returns.
                newGun = LocalDataSaver.Instance.CurrentSkinGun !=
                         GunManager.Instance.GetUnseenGun(false).Type;
            }
            else
            {
                skinIcon.sprite = gun.EpicSkins.Skins[LocalDataSaver.Instance.LuckySkin
                    ? 1
                    : 0].SkinIcon;

                newGun = LocalDataSaver.Instance.CurrentEpicSkinGun !=
                         GunManager.Instance.GetUnseenGun(true).Type;
            }
        }
        

        // Fades out whichever skin panel is active over 0.5s and deactivates it. It then restores
        // alpha to 1 so the panel appears fully when re-enabled.
        if (changeText && newGun)
        {
            StartCoroutine(WaitFrame(() =>
            {
                if (skins.activeInHierarchy)
                {
                    skins.GetComponent<CanvasGroup>()
                        .DOFade(0, .5f)
                        .OnComplete(() =>
                        {
                            skins.SetActive(false);
                            skins.GetComponent<CanvasGroup>().DOFade(1, .5f);
                        });
                }
                else
                {
                    epicSkins.GetComponent<CanvasGroup>()
                        .DOFade(0, .5f)
                        .OnComplete(() =>
                        {
                            epicSkins.SetActive(false);
                            epicSkins.GetComponent<CanvasGroup>().DOFade(1, .5f);
                        });
                }
            }));
        }
    }
    
    public void OnBossReward()
    {
        // Grants 15 allies, flying from the boss button's screen position.
        LocalDataSaver.Instance.Allies += 15;
        UIManager.Instance.Show<UICoinsWindow>().Init(
            Camera.main.WorldToScreenPoint(bossBtn.transform.position),
            Vector3.zero,
            15, true, true, false);
        
        // The transition starts one frame later, after the coins window has opened.
        StartCoroutine(WaitFrame(OnNext));
    }

    public void OnNoThanks()
    {
        // Once this reaches 3, ButtonSetup keeps No Thanks hidden.
        LocalDataSaver.Instance
            .TimesBossSkip += 1;
        StartCoroutine(WaitFrame(OnNext));
    }
}
