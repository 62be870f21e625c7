using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AIDirectorTypes;
using Core.Addressables;
using Core.Analytics;
using Core.Localization;
using Core.Menu;
using Core.Platforms;
using Core.MaxAds;
using Gameplay.Enemy;
using Gameplay.LevelGeneration;
using Gameplay.Player;
using Gameplay.TutEnforcement;
using Gameplay.Weapons;
using PlayerData.TemporalPlayerData;
using PlayerData.TemporalPlayerData.NotPermanentData;
using PlayerData.TemporalPlayerData.PermanentData;
using PlayerData.TimeMachine;
using PlayerData.TimeMachine.ObjectiveTimeMachine;
using PlayerData.TimeMachine.ObjectiveTimeMachine.Objectives;
using Scenes;
using Sounds;
using UI;
using UI.BattleIndicator;
using UI.Popups;
using UI.SubMenus;
using UnityEngine;

public partial class World : MonoBehaviour
{
    public void Initialize(AIDirector director)
    {
    }

    private void GenerateRandomInfo(PlayerSpot spot)
    {
    }

    private void InitializeSpots(PlayerSpot[] spots, AIDirector director)
    {
    }

    public void Load(Action onDone)
    {
    }

    /// <summary>
    /// Coroutine that builds a level and waits for it. It runs _doneCallback only after the wait
    /// ends.
    /// </summary>
    public IEnumerator LoadLevel()
    {
        // Reset before generating so the wait below cannot end early on a previous level or a
        // stale cleared flag.
        this._block = true;
        this._level = null;
        this.GenerateLevel();
        bool blocking = true;
        while (blocking)
        {
            // Waits until _block is cleared, a level exists and its LoadPercent reaches 1. A frame
            // is yielded after every check, so the callback runs one frame after the condition
            // first holds.
            blocking = this._block || this._level == null || this._level.LoadPercent < 1f;
            yield return null;
        }
        // Boss and explosive levels do not start the tutorial prompt.
        if (!(this._level == null) && !this._level.Type.IsBoss() && !this._level.Type.IsExplosive())
        {
            TutorialEnforcer.StartBoo(this._level.ExitDoorSpot);
        }
        if (this._doneCallback != null)
        {
            this._doneCallback();
        }
        yield break;
    }

    private void GenerateLevel()
    {
    }

    private void GenerateFallback()
    {
    }

    private string GetBoss(WorldInfo.Type type, int index)
    {
        return null;
    }

    private string GetAutomatic(WorldInfo.Type type, int index)
    {
        return null;
    }

    private string GetExplosive(WorldInfo.Type type, int index)
    {
        return null;
    }

    private void InstantiateLevel(string name, string folder)
    {
        string[] folders = new string[]
        {
            string.Empty
        };

        // Looks up by exact object name in the addressable content first. FileLoader is the
        // fallback.
        GameObject levelObject = Addressables.GetFolderContent<GameObject>(folders).FirstOrDefault(l => l.name == name);

        if (levelObject == null)
        {
            levelObject = FileLoader.LoadFile(FileLoader.Type.LEVEL, FileLoader.Resource.NONE, name);
        }

        if (levelObject != null)
        {
            this._level = Instantiate<GameObject>(levelObject).GetComponent<Level>();
        }
        else
        {
            // When neither source finds the level, _level keeps its current value.
            return;
        }
        // GetComponent gives null when the prefab has no Level component.
        if (this._level != null)
        {
            this._level.Initialize();
            this._level.DoneCallback = new Action(this.LevelDone);
            // The level reports completion through LevelDone and asks for the next level by
            // calling GenerateLevel again.
            this._level.NextLevelCallback = new Action(this.GenerateLevel);
        }
    }

    private SniperShootingRange GetRange(string name, Level.Type type)
    {
        // A non-default debugInfo.range overrides the rest. Otherwise, only when newRange is set,
        // bosses get Direct_Vision and other levels get a random range from the current world;
        // without newRange every level gets Direct_Vision. This reads this._level, so a level must
        // already exist.
        SniperShootingRange sniperShootingRange = World.debugInfo.range != default(SniperShootingRange) ? World.debugInfo.range : (DifficultyTranslator.Translate().newRange ? (this._level.Type.IsBoss() ? SniperShootingRange.Direct_Vision : WorldInfo.GetCurrentWorldStructure().GetRandomSniperRange()) : SniperShootingRange.Direct_Vision);
        // Boss names containing "Cola" or "Fast" force No_Sniper, even over the debug override.
        // The match is case-sensitive.
        if (type.IsBoss())
        {
            if (name.Contains("Cola"))
            {
                sniperShootingRange = SniperShootingRange.No_Sniper;
            }
            if (name.Contains("Fast"))
            {
                sniperShootingRange = SniperShootingRange.No_Sniper;
            }
        }
        return sniperShootingRange;
    }

    public string PushAndReturnLevel(WorldInfo.Type world, List<string> fullGeneral, int completed)
    {
        return null;
    }

    private string GetNotPlayedNewLevel(WorldInfo.Type worldType)
    {
        return null;
    }

    private StringList GenerateFullLevelList(WorldInfo.Type worldType)
    {
        return null;
    }

    private void GeneratePathfinding()
    {
    }

    public CameraConfig GetConfig()
    {
        return null;
    }

    public World.LevelInfo Info
    {
        get
        {
            return this._levelInfo;
        }
    }

    [SerializeField]
    private Transform editor;

    public static World.LevelInfo debugInfo;

    private World.LevelInfo _levelInfo;

    private Level _level;

    private Action _doneCallback;

    private bool _block;

    public struct LevelInfo
    {
        public string currentLevel;

        public Level.Type type;

        public ShootingMode mode;

        public SniperShootingRange range;

        public bool hasDrone;
    }
}
