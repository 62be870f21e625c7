/*
 * Saves French as the game language, restarts from the saved string and checks that the screen
 * then shows French text. It also checks that SafeGetText returns the fallback it is given for an
 * unknown key.
 */
using Xunit;

namespace Game.Tests
{
    public class LocalisationTests
    {
        [Fact]
        public void ASaveInTheOtherLanguageShowsItsTextsOnTheNextStart()
        {
            string save = Play.Start();
            Assert.Contains("Play", Play.Do("screen"));
            Var.save.settings.gameLanguage = "french";
            Var.SaveGame();

            Play.Start(save);

            string screen = Play.Do("screen");
            Assert.Contains("Jouer", screen);
            Assert.Equal("Default", SayKitLocalizedUIText.SafeGetText("no_such_key", "Default"));
        }
    }
}
