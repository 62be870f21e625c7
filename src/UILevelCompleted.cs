using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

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
        // The level just completed. The save already counts the next one, so the completed level
        // reads level - 1.
        var info = Var.completedLevelInfo;
        
        // Both skin panels start hidden each time the panel opens.
        newSkinsText.SetActive(false);
        skins.SetActive(false);
        epicSkins.SetActive(false);

        ButtonSetup(info);
        
        // Fill level to next
        int add = GetReward();
        level.text = "Level " + (Var.save.level - 1);
        // Reads, for example, "+30 Cash": the level's cash, which Gameplay has already saved.
        levelText.text = "+" + add + " " 
                               + "Cash";

        // Each won level fills the skin tracks of the level's gun; a full track unlocks its next skin.
        var config = The.Resources.remoteConfig;
        if (config.ui_level_completed_skins_enabled != 0)
        {
            _skinGun = Var.save.player.current_skin_gun = Var.GetSkinConfig().gun;
            Var.save.player.skin_unlock_progress += config.ui_level_completed_skins_increase;
            _skinWillUnlock = Var.save.player.skin_unlock_progress >= config.ui_level_completed_skins_limit;
            skins.SetActive(true);
            UpdateProgress();
            UpdateTexts();
        }
        if (config.ui_level_completed_epic_skins_enabled != 0)
        {
            _epicSkinGun = Var.save.player.current_epic_skin_gun = Var.GetSkinConfig().gun;
            Var.save.player.skin_epic_unlock_progress += config.ui_level_completed_epic_skins_increase;
            _epicSkinWillUnlock = Var.save.player.skin_epic_unlock_progress >= config.ui_level_completed_epic_skins_limit;
            epicSkins.SetActive(true);
            UpdateEpicProgress();
        }
        Var.SaveGame();

        if (info.type == Level.Type.NormalBoss)
        {
            Var.save.player.boss_readable = true;
        }
        
        base.Show();
        UINoAdsOffer.ShowIfDue();
        // The next level is of a shooting mode no level of which is completed yet: its gun category opens.
        var next = WorldInfo.GetLevelType();
        var played = next == Level.Type.Automatic ? Var.save.world.automatic_index : next.IsExplosive() ? Var.save.world.explosive_index : null;
        if (played != null && played.Values.Sum() == 0)
            UIController.Get.ShowAndReturn<UINewCategoryUnlocked>(UI.NewTypeUnlocked).Init(next == Level.Type.Automatic ? ShootingMode.Automatic : ShootingMode.Explosive);
        // The level's cash flies to the counter, one piece per unit.
        FlyingCurrency.Spawn(UICurrencies.Types.Cash, add);
        
        if (info.type is Level.Type.SuperBoss or Level.Type.SuperBossInfinite)
        {
            // The schedule moves only when the completed level is the scheduled one, so other
            // levels never shift it.
            if (Var.save.level == Var.save.cooldowns.super_boss_level 
                || Var.save.level == Var.save.cooldowns.super_boss_infinite_level)
            {
                // The stage cycles 0, 1, 2 and then wraps back to 0.
                var state = Var.save.cooldowns.super_boss_stage;
                state += 1;
                if (state >= 3)
                    Var.save.cooldowns.super_boss_stage = 0;
                else
                    Var.save.cooldowns.super_boss_stage = state;
                
                // SuperBoss levels move super_boss_level and infinite ones move the other
                // counter. Within a cycle the gap is super_boss_distance. After the third stage
                // (state 3) it is super_boss_cooldown instead.
                if (info.type == Level.Type.SuperBoss)
                {
                    Var.save.cooldowns.super_boss_level
                        += (state >= 3) 
                            ? Var.save.cooldowns.super_boss_cooldown 
                            : Var.save.cooldowns.super_boss_distance;
                }
                else
                {
                    Var.save.cooldowns.super_boss_infinite_level
                        += (state >= 3) 
                            ? Var.save.cooldowns.super_boss_cooldown 
                            : Var.save.cooldowns.super_boss_distance;
                }
            }
        }

        if (The.Gameplay != null)
        {
            // The rate-us prompt opens when its counters and the level allow.
            The.Gameplay.ShowRateUs(delegate { });
            // The StackPlus tutorial opens only after a Normal level, and only when
            // ShowInterstitial returns false.
            if (!Gameplay.ShowInterstitial("level_end", Var.save.level)
                && info.type == Level.Type.Normal)
            {
                // It opens one frame later, after this panel has finished showing.
                StartCoroutine(WaitFrame(() =>
                {
                    if (UITutorial.ContainsTutorial(
                        UITutorial.TutorialType.StackPlus, out var tut) && !tut.IsShown)
                    {
                        UIController.Get.ShowAndReturn<UITutorial>(UI.Tutorial)
                            .Init(UITutorial.TutorialType.StackPlus);
                        tut.IsShown = true;
                    }
                }));
                                
            }
            else
            {
                // Otherwise the tutorial is marked shown without being displayed, so it is not
                // offered again.
                if (UITutorial.ContainsTutorial(
                    UITutorial.TutorialType.StackPlus, out var tut) && !tut.IsShown)
                    tut.IsShown = true;
            }
        }
    }
    
    /// <summary>
    /// The level's cash: a reward per kill, and more per headshot, from the remote config.
    /// </summary>
    public static int GetReward()
    {
        return The.Tracker.GetTotalKills() * The.Resources.remoteConfig.level_completed_rewards_for_kill
               + The.Tracker.GetKillsByCause(Actor.DeathCause.Headshot) * The.Resources.remoteConfig.level_completed_rewards_for_headshot;
    }

    /// <summary>
    /// Next appears for every level but the boss levels (Normal, Automatic, Explosive). No Thanks appears for NormalBoss only while
    /// TimesBossSkip is 0, 1 or 2.
    /// </summary>
    private void ButtonSetup(World.LevelInfo info)
    {
        nextBtn.SetActive(!info.type.IsBoss());
        noThanks.SetActive(info.type == Level.Type.NormalBoss && Var.save.player.times_boss_skip < 3);
        // Matches the 15 granted in OnBossReward.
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
        if (Var.save.player.skins_for_headshots > Var.save.player.skin_headshots)
        {
            // Remaining headshots, clamped to 1..9999. For example, 40 needed with 25 done shows
            // "15 Headshots". At or past the goal it shows 0.
            headshot.text = Mathf.Clamp(Var.save.player.skins_for_headshots - Var.save.player.skin_headshots, 1, 9999) + " Headshots";
        }
        else
        {
            headshot.text = "0 Headshots";
        }
    }

    private void FillAmount(Text text, int amount, float delay = .1f)
    {
        DOVirtual.Float(0f, 1f, delay, value =>
        {
            // The int cast truncates toward zero while the text counts up to amount.
            var val = (int) Mathf.Lerp(-1, amount, value);
            text.text = val.ToString();
        });
    }

    public void OnNext()
    {
        UIFader.Instance.Fade(Color.black, 1f, () =>
        {
            // The come-back action runs before the next level is loaded, inside the transition
            // callback.
            _comeBackAction?.Invoke();
            Gameplay
                .SetNextLevel();
        });
    }

    /// <summary>
    /// True if the gun's save already holds any of these skins; an empty list gives false.
    /// </summary>
    private bool CheckSkinAvailability(Gun.Type type, List<int> skins)
    {
        return skins.Where((id, i) =>
        {
            var info = Var.save.arsenal.guns.Find(g => g.type == type);
            var save = info.skins;
            return save.Contains(id);
        }).Any();
    }

    private void UpdateProgress()
    {
        int progress = GetProgress(false);

        // An unlocking skin's requirement is subtracted before the fill is shown.
        if (_skinWillUnlock)
            progress -= The.Resources.remoteConfig.ui_level_completed_skins_limit;

        SetupFill(skinIcon, skinFill, false, 
            Var.save.cooldowns.skin_unlock_index == 0 && Var.save.player.skin_unlock_progress == 0);

        // First run only, with no skin unlocked yet and progress 0: a slower fill, then after 2.5s
        // progress is set to 15.
        bool isFirst = Var.save.cooldowns.skin_unlock_index == 0 &&
                       Var.save.player.skin_unlock_progress == 0;
        
        StartCoroutine(ChangeFillAndText(skinFill, false, false,
            isFirst ? 0.7f : .6f,
            progress == 0 && !_skinWillUnlock,
            isFirst ? 2.5f : 0,
            isFirst ? (() =>
            {
                SetProgress(false, 15);
                // Re-entering is not a loop, because skin_unlock_progress is now 15 and isFirst becomes
                // false.
                UpdateProgress();
            }) : (Action) null));

        if (_skinWillUnlock)
        {
            var info = Var.save.arsenal.guns.Find(g => g.type == _skinGun);
            // The skin to unlock joins the gun's saved skins before the progress is reset.
            info.skins.Add(Var.save.cooldowns.GetSkinUnlockIndex(_skinGun, false));
            
            var gun = info;
            // UISkinUnlocked opens for the new skin once the gun's reward skin has been shown; the first
            // one only marks it shown.
            if (gun.reward_skin_shown)
            { // show newly unlocked skin
                UIController.Get
                    .Show(UI.SkinUnlocked);
            }
            else
            { // skip showing 
                gun.reward_skin_shown = true;
            }
            // The next unlock of this gun is its next skin.
            Var.save.cooldowns.skin_unlock_indexes.IncrementInt(_skinGun);
            Var.save.cooldowns.skin_unlock_index++;

            // The progress past the requirement carries over once the skin is unlocked.
            SetProgress(false, progress);
        }
    }
    
    /// <summary>
    /// Same unlock flow for the epic track, without the first-run fill.
    /// </summary>
    private void UpdateEpicProgress()
    {
        int progress = GetProgress(true);

        if (_epicSkinWillUnlock)
            progress -= The.Resources.remoteConfig.ui_level_completed_epic_skins_limit;

        StartCoroutine(ChangeFillAndText(epicSmallFill, true, false, 0.6f, 
            progress == 0 && !_epicSkinWillUnlock));

        if (_epicSkinWillUnlock)
        {
            // The epic skin is offered at its price (UIEpicSkinUnlocked.OnBuySkin), not given.
            var info = Var.save.arsenal.guns.Find(g => g.type == _epicSkinGun);
            
            var gun = info;
            if (gun.reward_skin_shown)
            { // show newly unlocked skin
                UIController.Get
                    .Show(UI.EpicSkinUnlocked);
            }
            else
            { // skip showing 
                gun.reward_skin_shown = true;
            }

            SetProgress(true, progress);
        }
    }

    /// <summary>
    /// Fills the track's bar to its saved share of the requirement over time, and the percentage
    /// text on the normal track; an empty bar is set at once. changeText passes on to SetupFill,
    /// which fades out a track whose gun changes. delay seconds later, onDone runs.
    /// </summary>
    private IEnumerator ChangeFillAndText(Image fill, bool epic, bool changeText, float time, bool empty,
        float delay = 0, Action onDone = null)
    {
        if (empty)
        {
            fill.fillAmount = 0;
        }
        else
        {
            fill.DOFillAmount((float) GetProgress(epic) / (epic ? The.Resources.remoteConfig.ui_level_completed_epic_skins_limit : The.Resources.remoteConfig.ui_level_completed_skins_limit), time);
            yield return new WaitForSeconds(time);
        }

        if (!epic)
            skinPercentage.text = Mathf.RoundToInt(fill.fillAmount * 100) + "%";
        SetupFill(epic ? epicIcon : skinIcon, fill, epic, false, changeText);

        yield return new WaitForSeconds(delay);
        onDone?.Invoke();
    }

    private int GetProgress(bool epic) =>
        !epic ? Var.save.player.skin_unlock_progress : Var.save.player.skin_epic_unlock_progress;

    private void SetProgress(bool epic, int progress)
    {
        if (!epic)
            Var.save.player.skin_unlock_progress = progress;
        else
            Var.save.player.skin_epic_unlock_progress = progress;
    }

    /// <summary>
    /// The normal track shows the explosive skin sprite for an explosive gun and the assault one
    /// otherwise. The epic track shows the epic sprite.
    /// </summary>
    private void SetupFill(Image icon, Image fill, bool epic, bool isFirst, bool changeText = false)
    {
        var gun = The.Resources.GetGunData(
            !epic ? Var.save.player.current_skin_gun
                : Var.save.player.current_epic_skin_gun
        );

        bool newGun = false;
        if (icon != null && fill != null)
        {
            
            if (!epic)
            {
                skinIcon.sprite =
                    gun.category == Gun.Category.Explosive
                            ? explodeSkin
                            : assaultSkin;

                // True when the current skin gun differs from the first gun whose reward skin
                // the player has not seen yet.
                newGun = Var.save.player.current_skin_gun !=
                         Var.save.arsenal.guns.Find(g => !g.reward_skin_shown)?.type;
            }
            else
            {
                skinIcon.sprite = epicLargeSprite;

                newGun = Var.save.player.current_epic_skin_gun !=
                         Var.save.arsenal.guns.Find(g => !g.reward_skin_shown)?.type;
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
        // Grants 15 cash, flying from the boss button's screen position.
        Var.save.AddCash(15);
        Var.SaveGame();
        FlyingCurrency.Spawn(UICurrencies.Types.Cash, 15,
            Camera.main.WorldToScreenPoint(bossBtn.transform.position));
        
        // The transition starts one frame later, after the coins have set off.
        StartCoroutine(WaitFrame(OnNext));
    }

    public void OnNoThanks()
    {
        // Once this reaches 3, ButtonSetup keeps No Thanks hidden.
        Var.save.player
            .times_boss_skip += 1;
        StartCoroutine(WaitFrame(OnNext));
    }
}
