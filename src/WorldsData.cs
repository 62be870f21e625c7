using System;
using System.Collections.Generic;

/// <summary>
/// The debug world setup: which worlds offer bosses and levels, each world's progress, and the
/// custom level the debugger forces through World.debugInfo.
/// </summary>
public static class WorldsData
{
    [Serializable]
    public class Setup
    {
        public List<bool> enableBossesPerWorld;
        public List<bool> enableLevelsPerWorld;
        public List<WorldInfo> worlds;

        public WorldInfo.Type custom_world;
        public int custom_stage;

        /// <summary>
        /// The world's general level number stage, played as an automatic level.
        /// </summary>
        public void SetCustomLevel_Auto(WorldInfo.Type world, int stage)
        {
            World.debugInfo = new World.LevelInfo { currentLevel = WorldInfo.general.Get(world)[stage], type = Level.Type.Automatic, mode = ShootingMode.Automatic };
        }

        public void SetCustomLevel_Explosive(int stage)
        {
            World.debugInfo = new World.LevelInfo { currentLevel = WorldInfo.explosive.Get(custom_world)[stage], type = Level.Type.Explosive, mode = ShootingMode.Explosive };
        }

        /// <summary>
        /// A sniper level with the short range, or the medium one for a long shot.
        /// </summary>
        public void SetCustomLevel_Sniper(int stage, bool longRange)
        {
            World.debugInfo = new World.LevelInfo { currentLevel = WorldInfo.general.Get(custom_world)[stage], type = Level.Type.Normal, mode = ShootingMode.Sniper, range = longRange ? SniperShootingRange.Medium : SniperShootingRange.Short };
        }

        public void ResetCustomLevel()
        {
            World.debugInfo = default(World.LevelInfo);
        }
    }

    [Serializable]
    public class WorldData
    {
        public string name;
        public int completed;
        public int boss;
        public bool canPlay;
        public bool clickable;
        public bool unlocked;
        public Board board = new Board();

        public WorldData(string name)
        {
            this.name = name;
        }

        public WorldData(WorldData other)
        {
            name = other.name;
            completed = other.completed;
            boss = other.boss;
            canPlay = other.canPlay;
            clickable = other.clickable;
            unlocked = other.unlocked;
            board = other.board;
        }
    }

    /// <summary>
    /// Which of the world's board levels are passed, and how many.
    /// </summary>
    [Serializable]
    public class Board
    {
        public List<bool> levels = new List<bool>();
        public int passed;
    }
}
