/*
 * Checks the question model directly: the lengths and keys of drawn questions at each level, the
 * shape of the two syllable tables, and where the countdown stops.
 */
using System.Collections.Generic;
using System.Linq;
using PAJ.WP7.Model;
using Xunit;

namespace PAJ.SL.Tests
{
    public class ModelTests
    {
        [Fact]
        public void QuestionsGrowWithTheLevelAndDrawOnlyItsKeys()
        {
            for (int level = 1; level <= 4; level++)
            {
                // Level n may use the first n rows of each table. The two tables share row and
                // column order, so a key's index in one gives its partner in the other.
                string[] aksara = Question.WordToAksaraTable.Take(level).SelectMany(row => row).ToArray();
                string[] latin = Question.WordTable.Take(level).SelectMany(row => row).ToArray();
                HashSet<int> lengths = new HashSet<int>();
                Question question = new Question();
                for (int draw = 0; draw < 300; draw++)
                {
                    question.Random(level);
                    lengths.Add(question.Count);
                    for (int i = 0; i < question.Count; i++)
                    {
                        int key = System.Array.IndexOf(aksara, question.GetWord(i));
                        Assert.True(key >= 0);
                        Assert.True(question.IsCorrect(i, latin[key]));
                    }
                    // Index Count is one past the last syllable and must not count as correct.
                    Assert.False(question.IsCorrect(question.Count, latin[0]));
                }
                // Over 300 draws, every length from 3 to 2 + 2 × level appears: for example, 3 and
                // 4 at level 1, and 3 to 10 at level 4.
                Assert.Equal(Enumerable.Range(3, 2 * level), lengths.OrderBy(n => n));
            }
        }

        [Fact]
        public void TheTwoTablesArePairedRowForRow()
        {
            Assert.Equal(new[] { 5, 5, 5, 5 }, Question.WordTable.Select(row => row.Length));
            Assert.Equal(new[] { 5, 5, 5, 5 }, Question.WordToAksaraTable.Select(row => row.Length));
            Assert.Equal(20, Question.WordToAksaraTable.SelectMany(row => row).Distinct().Count());
            Assert.Equal(new[] { "ma", "ga", "ba", "tha", "nga" }, Question.WordTable[3]);
            Assert.Equal(new[] { "ꦩ", "ꦒ", "ꦧ", "ꦛ", "ꦔ" }, Question.WordToAksaraTable[3]);
        }

        [Fact]
        public void TheCountdownStopsAtZero()
        {
            Time time = new Time();
            time.GameTime = 2;
            time.Update();
            Assert.Equal("1", time.Second);
            Assert.False(time.IsTimeUp);
            // Two more updates from 1 leave the second at 0 rather than -1.
            time.Update();
            time.Update();
            Assert.Equal("0", time.Second);
            Assert.True(time.IsTimeUp);
        }
    }
}
