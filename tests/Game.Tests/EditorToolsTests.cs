/*
 * Builds LevelsData maps from a fixed list of four levels, first with no Debugger and then with
 * one holding an empty setup. It checks that OnBuild sorts each level into its world, boss,
 * explosive, special and range maps. Data makes a fresh asset each time, so no map carries over
 * from one build to the next.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EditorToolsTests
    {
        [Fact]
        public void OnBuildPutsEachLevelInItsMapsAndRebuildsTheSame()
        {
            Play.Start();
            // Without the debug menu there is no debugger, and no setup to seed: the maps build all the same.
            Debugger.Instance = null;
            LevelsData data = Data();
            Assert.True(data.OnBuild());
            // Four: each listed level lands in exactly one of the level map and the boss map.
            Assert.Equal(4, data.worlds_levels.GetCount() + data.worlds_bosses.GetCount());

            var debugger = new GameObject("Debugger").AddComponent<Debugger>();
            debugger.saveFile = new TextAsset("{}");
            debugger.setup = new WorldsData.Setup();
            data = Data();

            // The same data is built twice, and the second OnBuild must give the same maps rather
            // than add to them.
            for (int i = 0; i < 2; i++)
            {
                Assert.True(data.OnBuild());
                Assert.Equal(new[] { "Level_ILO_1_1" }, data.worlds_levels.world_0);
                Assert.Equal(new[] { "Level_FOR_1_2", "Level_FOR_1_3" }, data.worlds_levels.world_1);
                Assert.Equal(new[] { "Level_FOR_Boss_1" }, data.worlds_bosses.world_1);
                Assert.Equal(new[] { "Level_FOR_1_2" }, data.explosive_levels.world_1);
                Assert.Equal(new[] { "Level_FOR_1_3" }, data.special_levels.world_1);
                Assert.Equal(new[] { "Level_ILO_1_1" }, data.range_map.world_0);
                Assert.Equal(4, data.worlds_levels.GetCount() + data.worlds_bosses.GetCount());
            }
            // The builds seed the debugger's setup, which ends with twenty worlds.
            Assert.Equal(20, debugger.setup.worlds.Count);
        }

        static LevelsData Data()
        {
            var data = ScriptableObject.CreateInstance<LevelsData>();
            data.worlds_levels = ScriptableObject.CreateInstance<WorldMap>();
            data.worlds_bosses = ScriptableObject.CreateInstance<WorldMap>();
            data.special_levels = ScriptableObject.CreateInstance<Levels>();
            data.explosive_levels = ScriptableObject.CreateInstance<Levels>();
            data.range_map = ScriptableObject.CreateInstance<RangeMap>();
            data.all_levels = new List<LevelsData.Data>
            {
                new LevelsData.Data { name = "Level_ILO_1_1", mode = ShootingMode.Sniper },
                new LevelsData.Data { name = "Level_FOR_1_2", mode = ShootingMode.Explosive },
                new LevelsData.Data { name = "Level_FOR_1_3", mode = ShootingMode.Automatic },
                new LevelsData.Data { name = "Level_FOR_Boss_1", mode = ShootingMode.Sniper },
            };
            // Only the first level is listed as a sniper-enemy level, and it is the one expected
            // in range_map.
            data.sniper_enemy = new List<string> { "Level_ILO_1_1" };
            return data;
        }
    }
}
