/*
 * Walks the menu's pages, the help list, the tutorial animation and name entry, and checks the
 * story pages' timing and their skip, all through the plug-in's screen text.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Silverlight;
using Xunit;

namespace PAJ.SL.Tests
{
    public class PageTests
    {
        [Fact]
        public void EachMenuButtonOpensItsPageAndBackReturns()
        {
            Host.ToMenu();
            // Each pair is a button label and the page it should open; btnBack must bring each of
            // them back to the menu.
            foreach ((string button, string page) in new[] { ("New", "InsertNamePage"), ("Highscore", "HighscorePage"),
                ("Bantuan", "HelpPage"), ("About", "AboutPage"), ("Tutorial", "TutorialPage") })
            {
                Host.Click(button);
                Assert.Equal(page, Host.Page);
                Host.Click("btnBack");
                Assert.Equal("MainMenuPage", Host.Page);
            }
        }

        [Fact]
        public void HelpListsTheTwentyAksaraWithTheirSyllablesInTableOrder()
        {
            Host.ToMenu();
            Host.Click("Bantuan");
            string[] items = Regex.Matches(Plugin.Screen(), "item: (.*)").Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(20, items.Length);
            Assert.Equal(new[] { "ꦲ | ha", "ꦤ | na", "ꦕ | ca" }, items.Take(3));
            // Index 11 is the second item of the third row, because the list follows the tables
            // row by row, five to a row.
            Assert.Equal("ꦝ | dha", items[11]);
            Assert.Equal("ꦔ | nga", items[19]);
        }

        [Fact]
        public void TutorialPlayHidesPlayAndBackUntilItsStoryboardCompletes()
        {
            Host.ToMenu();
            Host.Click("Tutorial", "Play");
            // While the tutorial storyboard runs, both buttons are gone and the instruction text
            // shows; five seconds later the reverse holds.
            Assert.DoesNotContain("btnPlay", Plugin.Screen());
            Assert.DoesNotContain("btnBack", Plugin.Screen());
            Assert.Contains("Ketuk suku kata", Plugin.Screen());
            Plugin.Wait(5);
            Assert.Contains("btnPlay", Plugin.Screen());
            Assert.Contains("btnBack", Plugin.Screen());
            Assert.DoesNotContain("Ketuk suku kata", Plugin.Screen());
        }

        [Fact]
        public void NameEntryTypesUpToTwentyFiveCharactersAndNeedsAName()
        {
            Host.ToMenu();
            Host.Click("New", "OK");
            Assert.Equal("InsertNamePage", Host.Page);
            Assert.Contains("Nama tidak boleh kosong", Plugin.Screen());
            // Twenty-six taps, of which only the first twenty-five characters are kept, so the 6
            // is dropped.
            Host.Click(Enumerable.Repeat("Q", 20).Concat(new[] { "1", "2", "3", "4", "5", "6" }).ToArray());
            Assert.Contains("text: QQQQQQQQQQQQQQQQQQQQ12345\n", Plugin.Screen());
            // Hapus removes the last character.
            Host.Click("Hapus");
            Assert.Contains("text: QQQQQQQQQQQQQQQQQQQQ1234\n", Plugin.Screen());
            Host.Click("OK");
            Assert.Equal("IntroPage", Host.Page);
        }

        [Fact]
        public void StoryPagesMoveOnWhenTheyCompleteOrAtOnceOnSkip()
        {
            // Skip on IntroPage leads through FirstTransitionPage, whose story is empty, to the game.
            Host.ToMenu();
            Host.NewGame();

            Host.ToMenu();
            Host.Click("New", "A", "OK");
            // The intro story completes between 4.9 and 5 seconds and goes straight on to the
            // game, with the empty first transition taking no clock time.
            Plugin.Wait(4.9);
            Assert.Equal("IntroPage", Host.Page);
            Plugin.Wait(0.1);
            Assert.Equal("GamePage", Host.Page);
        }
    }
}
