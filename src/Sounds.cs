/*
 * Holds the game's SoundEffect references as a project asset, grouped by inspector headers, and
 * drives exposed AudioMixer volume parameters with DOTween. Paired on and off methods fade music
 * and vehicle volumes between -80 dB and 0 dB over 0.25 s. The chest-room methods just forward to
 * the music ones. MuffleDip builds a down-hold-up sequence on the music volume and keeps it in a
 * field, so a new dip replaces one still running.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening;
using Sirenix.Serialization;
using Cinemachine;


using Random = UnityEngine.Random;

[CreateAssetMenu]
public class Sounds : ScriptableObject
{
    /// <summary>
    /// Must expose the float parameters "BGM Volume" and "Vehicles Volume", because the methods
    /// below tween them by those exact names.
    /// </summary>
    public AudioMixer mixer;
    /// <summary>
    /// Holds the dip sequence while it runs and is reset to null by its completion callback, so a
    /// later MuffleDip can stop it first.
    /// </summary>
    private Sequence dipSequence;
    /// <summary>
    /// Clips are plain references set on the asset in the inspector, and the headers only group
    /// them there. Nothing in this class plays them.
    /// </summary>
    [Header("Weapon")]
    public SoundEffect shotDefault;
    public SoundEffect shotSilenced;
    public SoundEffect shellDrop;
    public SoundEffect zoomIn;
    public SoundEffect zoomOut;

    public SoundEffect playerHurt;
    public SoundEffect playerHurtBySniper;
    public SoundEffect enemyKilled;
    public SoundEffect enemyKilledHeadshot;
    public SoundEffect explosionTonalAddon;

    public SoundEffect wrongKill;

    public SoundEffect heliKilled;

    public SoundEffect enemyBossKilled;
    public SoundEffect enemyBloodSplat;
    public SoundEffect reloadRifle;
    public SoundEffect projectileFlyby;
    public SoundEffect projectileRicochet;
    public SoundEffect projectileCarHit;
    public SoundEffect projectileGlassBreak;
    public SoundEffect projectileGlassBreakHeli;
    public SoundEffect projectileBreakIceBlock;

    public SoundEffect clickSensitivityDown;
    public SoundEffect clickSensitivityUp;

    [Header("Minigames")]
    public SoundEffect railGunSnapLoop;
    public SoundEffect railGunSnap;
    public SoundEffect railGunUnsnap;

    public SoundEffect sportSnap;

    public SoundEffect triangleSplit;
    public SoundEffect trianglePreSplit;
    public SoundEffect triangleLock;
    public SoundEffect triangleFill;

    [Header("Start")]
    public SoundEffect newCategoryUnlocked;
    public SoundEffect gunAssembled;
    public SoundEffect noAdsPopup;
    public SoundEffect complete;
    public SoundEffect countMoneys;
    public SoundEffect countSkinProgress;
    public SoundEffect newSkinPopup;
    public SoundEffect skinUnlockCheckmark;

    public SoundEffect gameover;
    public SoundEffect objectives;
    public SoundEffect spawnCash;
    public SoundEffect countCashOnCounter;
    public SoundEffect bossRibbonAppear;

    public SoundEffect keyAquire;
    public SoundEffect keyCount;

    public SoundEffect GemAquire;
    public SoundEffect GemCount;

    public SoundEffect shopClose;
    public SoundEffect shopOpen;

    public SoundEffect reloadStart;
    public SoundEffect reloadComplete;
    public SoundEffect reloadTick;
    public SoundEffect SettingsOpen;
    public SoundEffect SettingsClose;

    [Header("Upgrades")] 
    public SoundEffect onUpgrade;
    public SoundEffect equipAttachment;
    public SoundEffect upgradeOpenScreen;
    public SoundEffect upgradeCloseScreen;
    public SoundEffect upgradeCounter;

    [Header("Narrator")]
    public SoundEffect narratorHeadshot;
    [Header("Chest Room")]
    public SoundEffect chestroomOpen;
    public SoundEffect chestrewardCash;
    public SoundEffect chestrewardGunPart;
    public SoundEffect chestGunPartSnap;
    public SoundEffect chestKeyRefill;
    public SoundEffect caseShake;
    public SoundEffect partFly;

    [Header("Gem Chest Room")]
    public SoundEffect gemChestroomOpen;
    public SoundEffect gemChestroomClose;
    public SoundEffect gemChestroomLoop;
    public SoundEffect gemChestOpen;
    public SoundEffect gemChestShake;
    public SoundEffect gemRoomCount;
    public SoundEffect gemRoomCountSpawn;
    public SoundEffect phoneSpawn;
    public SoundEffect phoneCount;
    public SoundEffect rewardBase;

    [Header("Vehicles")] 
    public SoundEffect carDoorOpen;
    public SoundEffect carDoorClose;
    public SoundEffect carStopSqueak;
    public SoundEffect carEngineLoop;
    public SoundEffect vehicleExplosionAddon;
    public SoundEffect vehicleExplosionByBullet;
    public SoundEffect carImpacts;

    [Header("Inventory")] 
    public SoundEffect inventoryShow;
    public SoundEffect inventoryHide;
    public SoundEffect inventorySkinChange;
    public SoundEffect inventorySelect;
    public SoundEffect inventorySwitchTab;

    /// <summary>
    /// Turns the music down to the mixer's floor (-80 dB) over 0.25 s; UnMuffleMusic brings it back.
    /// </summary>
    public void MuffleMusic()
    {
        mixer.DOSetFloat("BGM Volume", -80f, 0.25f);
    }
    public void UnMuffleMusic()
    {
        // Returns to 0 dB, which is no attenuation, whatever level the music had before muffling.
        mixer.DOSetFloat("BGM Volume", 0f, 0.25f);
    }

    /// <summary>
    /// Turns the vehicles down to the floor over 0.25 s; the mixer exposes them as "Vehicles Volume".
    /// </summary>
    public void muteVehicles() {
        // The tween is not stored, so unMuteVehicles starts a second tween on the same parameter
        // rather than stopping this one.
        mixer.DOSetFloat("Vehicles Volume", -80f, 0.25f);
    }
    
    public void unMuteVehicles() {
        // Like UnMuffleMusic, this restores 0 dB rather than any earlier level.
        mixer.DOSetFloat("Vehicles Volume", 0f, 0.25f);
    }

    /// <summary>
    /// The chest rooms play their own loop over muffled music.
    /// </summary>
    public void ChestroomMuffle(){
        MuffleMusic();
    }

    public void ChestroomUnmuffle(){
        UnMuffleMusic();
    }

    /// <summary>
    /// With the defaults, the volume drops to -80 dB in 0.01 s, holds for 0.1 s, then rises back to
    /// 0 dB over 0.25 s, so the dip lasts 0.36 s in all.
    /// </summary>
    public void MuffleDip(float dipInVol = -80f, float dipOutVol = 0f, float dipInDuration = 0.01f, float dipOutDuration = 0.25f)
    {
        // Kill stops an earlier dip where it is without firing its completion callback, so the new
        // dip starts from whatever level that one reached.
        if(dipSequence != null) dipSequence.Kill();
        // Append runs each step after the previous one ends, and AppendInterval adds the fixed
        // hold between the two volume tweens.
        dipSequence = DOTween.Sequence()
            .Append(mixer.DOSetFloat("BGM Volume", dipInVol, dipInDuration))
            .AppendInterval(0.1f)
            .Append(mixer.DOSetFloat("BGM Volume", dipOutVol, dipOutDuration))
            .OnComplete(() =>  { dipSequence = null; } );
    }
}
