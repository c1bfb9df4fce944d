/*
 * Checks how rounds choose words and pictures: three words from each group in turn, and empty
 * groups are skipped. NextWord stands in for the end of the pictures' animation.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game01.Tests
{
    public class RuleTests
    {
        [Fact]
        public void EachWordComesWithFourOtherPicturesOfItsGroupThreeWordsAGroup()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                // Words is the full, fixed word table. WordList holds the words not yet answered.
                string[][] words = (string[][])SteppedGame.Field(typeof(Game1), "Words");
                List<int> groups = new List<int>();
                for (int round = 0; round < 30; round++)
                {
                    int group = game.Get<int>("Group_num");
                    string word = game.Get<string>("ReadWord");
                    int right = game.Sprite<int>("RightNum");
                    string[] pictures = game.Pictures();
                    // These are the four pictures in every slot other than the right one.
                    string[] others = pictures.Where((picture, place) => place != right).ToArray();
                    Assert.Equal(word, pictures[right]);
                    Assert.Contains(word, game.WordList[group]);
                    Assert.Equal(4, others.Distinct().Count());
                    Assert.All(others, other => Assert.Contains(other, words[group]));
                    Assert.DoesNotContain(word, others);
                    groups.Add(group);
                    game.NextWord();
                }
                // The group is round/3 mod 5: rounds 0 to 2 use group 0, and round 16 gives 5 mod
                // 5, which is group 0.
                Assert.Equal(Enumerable.Range(0, 30).Select(round => round / 3 % 5), groups);
            }
        }

        [Fact]
        public void EmptiedGroupsAreSkippedAndNoWordLeftShowsTheScoreboard()
        {
            using (SteppedGame game = new SteppedGame())
            {
                game.ClickStart();
                game.WordList[1].Clear();
                // Group 0 had its three words, so the third NextWord passes over the empty group 1
                // and lands on group 2.
                game.NextWord();
                game.NextWord();
                game.NextWord();
                Assert.Equal(2, game.Get<int>("Group_num"));

                game.WordList[2].Clear();
                game.WordList[3].Clear();
                // Group 2 has shown only one word, but it is now empty, so it and group 3 are
                // passed over.
                game.NextWord();
                Assert.Equal(4, game.Get<int>("Group_num"));

                foreach (List<string> group in game.WordList)
                    group.Clear();
                // With every group empty, the next word brings up the scoreboard.
                game.NextWord();
                Assert.True(game.Get<bool>("bStop"));
            }
        }
    }
}
