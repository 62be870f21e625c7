using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class World : MonoBehaviour
{
    public void Initialize(AIDirector director)
    {
        _director = director;
        WorldInfo.Initialize();
    }

    /// <summary>
    /// The shooting mode follows the level type, the sniper range comes from GetRange, and a drone
    /// comes along when its cooldown has run out.
    /// </summary>
    private void GenerateRandomInfo(PlayerSpot spot)
    {
        this._levelInfo.mode = this._levelInfo.type == Level.Type.Automatic ? ShootingMode.Automatic : (this._levelInfo.type.IsExplosive() ? ShootingMode.Explosive : ShootingMode.Sniper);
        this._levelInfo.range = this.GetRange(this._levelInfo.currentLevel, this._levelInfo.type);
        this._levelInfo.hasDrone = Var.save.cooldowns.drone_cooldown == 0;
    }

    /// <summary>
    /// The player spots settle the level's info first; then every spot of the level starts with it.
    /// </summary>
    private void InitializeSpots(PlayerSpot[] spots, AIDirector director)
    {
        foreach (PlayerSpot spot in spots)
        {
            this.GenerateRandomInfo(spot);
        }
        foreach (Spot spot in this._level.GetComponentsInChildren<Spot>())
        {
            spot.Initialize(director, this._levelInfo);
        }
    }

    public void Load(Action onDone)
    {
        this._doneCallback = onDone;
        base.StartCoroutine(this.LoadLevel());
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
        if (this._doneCallback != null)
        {
            this._doneCallback();
        }
        yield break;
    }

    /// <summary>
    /// Picks the level the save points at (or debugInfo's), by the type the world's structure
    /// gives it, and instantiates it in place of the current one.
    /// </summary>
    private void GenerateLevel()
    {
        if (this._level != null)
        {
            Destroy(this._level.gameObject);
            this._level = null;
        }
        WorldInfo.Type world = Var.GetWorldType();
        bool debug = !string.IsNullOrEmpty(World.debugInfo.currentLevel);
        this._levelInfo = new World.LevelInfo();
        this._levelInfo.type = debug ? World.debugInfo.type : WorldInfo.GetLevelType();
        if (debug)
        {
            this._levelInfo.currentLevel = World.debugInfo.currentLevel;
        }
        else if (this._levelInfo.type.IsBoss())
        {
            this._levelInfo.currentLevel = this.GetBoss(world, Var.save.world.GetBossIndex(world));
        }
        else if (this._levelInfo.type == Level.Type.Automatic)
        {
            this._levelInfo.currentLevel = this.GetAutomatic(world, Var.save.world.GetAutomaticIndex(world));
        }
        else if (this._levelInfo.type.IsExplosive())
        {
            this._levelInfo.currentLevel = this.GetExplosive(world, Var.save.world.GetExplosiveIndex(world));
        }
        else
        {
            this._levelInfo.currentLevel = this.PushAndReturnLevel(world, this.GenerateFullLevelList(world).list, Var.save.world.GetIndex(world));
        }
        Var.save.world.current_level_name = this._levelInfo.currentLevel;
        this.InstantiateLevel(this._levelInfo.currentLevel, "Levels");
        if (this._level == null)
        {
            this.GenerateFallback();
        }
    }

    /// <summary>
    /// The world's first general level, played as a normal level.
    /// </summary>
    private void GenerateFallback()
    {
        this._levelInfo.type = Level.Type.Normal;
        this._levelInfo.currentLevel = WorldInfo.general.Get(Var.GetWorldType())[0];
        this.InstantiateLevel(this._levelInfo.currentLevel, "Levels");
    }

    /// <summary>
    /// The lists repeat: index counts the world's completed levels of that kind.
    /// </summary>
    private string GetBoss(WorldInfo.Type type, int index)
    {
        List<string> levels = WorldInfo.bosses.Get(type);
        return levels[index % levels.Count];
    }

    private string GetAutomatic(WorldInfo.Type type, int index)
    {
        List<string> levels = WorldInfo.automatic.Get(type);
        return levels[index % levels.Count];
    }

    private string GetExplosive(WorldInfo.Type type, int index)
    {
        List<string> levels = WorldInfo.explosive.Get(type);
        return levels[index % levels.Count];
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
            this._level.DoneCallback = this.LevelDone;
            // The level reports completion through LevelDone and asks for the next level by
            // calling GenerateLevel again.
            this._level.NextLevelCallback = this.GenerateLevel;
        }
    }

    /// <summary>
    /// The level has started: the director gets it, its spots start, the pathfinding grid is
    /// refreshed, and LoadLevel may finish.
    /// </summary>
    private void LevelDone()
    {
        this._director.Initialize(this._level);
        this.InitializeSpots(this._level.GetComponentsInChildren<PlayerSpot>(), this._director);
        this.GeneratePathfinding();
        this._block = false;
    }

    private SniperShootingRange GetRange(string name, Level.Type type)
    {
        // A non-default debugInfo.range overrides the rest. Otherwise, only when the sniper variation is due,
        // bosses get Direct_Vision and other levels get a random range from the current world;
        // otherwise every level gets Direct_Vision.
        SniperShootingRange sniperShootingRange = World.debugInfo.range != default(SniperShootingRange) ? World.debugInfo.range : (Var.save.cooldowns.sniper_variation_cooldown == 0 ? (this._levelInfo.type.IsBoss() ? SniperShootingRange.Direct_Vision : WorldInfo.GetCurrentWorldStructure().GetRandomSniperRange()) : SniperShootingRange.Direct_Vision);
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

    /// <summary>
    /// A new level not played yet goes first when the new-level cooldown allows; otherwise the
    /// list repeats by the number of levels completed.
    /// </summary>
    public string PushAndReturnLevel(WorldInfo.Type world, List<string> fullGeneral, int completed)
    {
        string newLevel = Var.save.cooldowns.new_level_cooldown == 0 ? this.GetNotPlayedNewLevel(world) : null;
        return newLevel ?? fullGeneral[completed % fullGeneral.Count];
    }

    private string GetNotPlayedNewLevel(WorldInfo.Type worldType)
    {
        return WorldInfo.newLevels.Get(worldType).FirstOrDefault(l => !Var.save.IsLevelAlreadyCompleted(l));
    }

    /// <summary>
    /// The world's general levels, then its new ones.
    /// </summary>
    private StringList GenerateFullLevelList(WorldInfo.Type worldType)
    {
        return new StringList { list = WorldInfo.general.Get(worldType).Concat(WorldInfo.newLevels.Get(worldType)).ToList() };
    }

    private void GeneratePathfinding()
    {
        if (AstarPath.active)
        {
            AstarPath.active.UpdateGraphs(this._level.GetGridGraph().GetUpdateRect());
        }
    }

    public CameraConfig GetConfig()
    {
        return this._level.GetCameraConfig();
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

    private AIDirector _director;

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
