/*
 * Checks GetSkillTeamCombinations on two single players of skill 30 and 10 and a two-player group
 * of skill 40 flagged true. Every combination keeps primary teams at two players or fewer. The
 * best valid split has zero average difference: the two single players form one team and the pair
 * stays together as the other team.
 */
using System.Linq;
using PelbeNo.Common.Collections;
using PelbeNo.Common.Extensions;
using Xunit;

namespace PelbeNo.Common.Tests
{
    public class TeamBalancingTests
    {
        [Fact]
        public void BestSplitEvensTheAveragesAndKeepsAGroupTogether()
        {
            var strong = new SkillPlayerOrGroup(30, "strong", 1, false);
            var weak = new SkillPlayerOrGroup(10, "weak", 1, false);
            var pair = new SkillPlayerOrGroup(40, "pair", 2, true);

            var combinations = new[] { strong, weak, pair }.GetSkillTeamCombinations(2, 2);

            Assert.All(combinations, c => Assert.True(c.MaxPrimaryTeamSize <= 2));
            var best = combinations.Where(c => c.IsValidOption()).OrderBy(c => c.AverageDifference).First();
            Assert.Equal(0, best.AverageDifference);
            Assert.Equal(new[] { 2, 2 }, best.Select(t => t.PlayerCount));
            Assert.Contains(best, t => t.Contains(pair) && t.PlayerCount == 2);
        }
    }
}
