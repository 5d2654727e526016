/*
 * Plays the game page through Plugin, checking the keys shown for each level, the runner's speed,
 * the score for wrong taps and for missed and hit OKs, the countdown, and the pages reached when
 * time runs out or levels are completed. Each test starts the app afresh through Host and steers
 * it only with clicks and clock waits.
 */
using Silverlight;
using Xunit;

namespace PAJ.SL.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Matches a question button shown as disabled, which the tests read as an already tapped
        /// syllable; when it is absent, no taps are standing.
        /// </summary>
        private const string Answered = @"button btnQuestion\d+: \S+ \(disabled\)";

        [Fact]
        public void TapsInOrderThenOkOverTheZoneScoreAndTheClockCountsDown()
        {
            Host.ToMenu();
            Host.NewGame();
            Assert.Contains("music: /Sounds/pdgbulan.mp3 (playing)", Plugin.Screen());
            Assert.InRange(Host.Question.Length, 3, 4);
            Assert.Contains("button btnKa: ka\n", Plugin.Screen());
            Assert.Contains("button btnDa: da (disabled)", Plugin.Screen());
            Plugin.Wait(0.25);
            // After a quarter second the runner's left edge is expected at 9 + 178 × 0.25 × 1.1 =
            // 57.95, to two decimals.
            Assert.Equal(9 + 178 * 0.25 * 1.1, Host.Left("rctRunner"), 2);

            string[] word = Host.Question;
            Host.Click(word[0]);
            Assert.Matches(@"button btnQuestion1: \S+ \(disabled\)\nbutton btnQuestion2: \S+\n", Plugin.Screen());
            // Taps ha, or na when ha is the second syllable, so the tap is surely wrong: the score
            // falls from 0 to -5 and the earlier tap is undone.
            Host.Click(word[1] == "ha" ? "na" : "ha");
            Assert.Equal(-5, Host.Score);
            Assert.DoesNotMatch(Answered, Plugin.Screen());

            Host.Click(word);
            // Waits until the runner is clear of the zone, so that OK is a miss; a miss leaves the
            // score at -5 and resets the taps.
            Host.WaitForRunner(false);
            Host.Click("OK");
            Assert.Equal(-5, Host.Score);
            Assert.DoesNotMatch(Answered, Plugin.Screen());

            // A hit raises the score by 10, from -5 to 5.
            Host.Hit();
            Assert.Equal(5, Host.Score);
            Assert.Contains("image imgBenar", Plugin.Screen());
            Assert.DoesNotMatch(Answered, Plugin.Screen());

            Plugin.Wait(1);
            int seconds = Host.Seconds;
            Plugin.Wait(2);
            Assert.Equal(seconds - 2, Host.Seconds);
        }

        [Fact]
        public void AnIncompleteLevelEndsOnTheResultPageWithTheMenuMusic()
        {
            Host.ToMenu();
            Host.NewGame();
            Plugin.Wait(59);
            Assert.Equal("GamePage", Host.Page);
            Plugin.Wait(1);
            Assert.Equal("ResultPage", Host.Page);
            Assert.Contains("text: Skor\ntext: 0\n", Plugin.Screen());
            Assert.Contains("music: /Sounds/gundhul.mp3 (playing)", Plugin.Screen());
        }

        [Fact]
        public void CompletedLevelsLeadThroughTheTransitionsAndTheEndingToTheResult()
        {
            Host.ToMenu();
            Host.NewGame();
            string[] pages = { "SecondTransitionPage", "ThirdTransitionPage", "FourthTransitionPage", "EndingPage" };
            for (int level = 1; level <= 4; level++)
            {
                while (Host.Score < 50 * level) Host.Hit();
                while (Host.Page == "GamePage") Plugin.Wait(1);
                Assert.Equal(pages[level - 1], Host.Page);
                if (level == 1)
                {
                    // Level 2: ten keys, and a runner 1.2 times as fast.
                    Host.Click("Skip");
                    Assert.Contains("button btnLa: la\n", Plugin.Screen());
                    Assert.Contains("button btnPa: pa (disabled)", Plugin.Screen());
                    Plugin.Wait(0.25);
                    Assert.Equal(9 + 178 * 0.25 * 1.2, Host.Left("rctRunner"), 2);
                }
                else Plugin.Wait(5);
            }
            Assert.Equal("ResultPage", Host.Page);
            Assert.Contains("text: Skor\ntext: 200\n", Plugin.Screen());
        }
    }
}
