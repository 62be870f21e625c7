using System;
using StandIn;
using Xunit;

namespace Game.Tests
{
    public class DebugMenuTests
    {
        [Fact]
        public void TheWinActionEndsTheLevelAsWon()
        {
            Environment.SetEnvironmentVariable("GAME_DEBUG", "1");
            try
            {
                Play.Start();
                Play.Do("click Play\nkey F1\nwait 4");
            }
            finally { Environment.SetEnvironmentVariable("GAME_DEBUG", null); }

            Assert.Empty(Engine.Exceptions);
            Assert.Contains("LevelCompleted", Play.Do("screen"));
            Assert.Contains("Level_BAK_1_1", Var.save.world.completed_levels);
        }
    }
}
