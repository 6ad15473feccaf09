/*
 * Defines a Whack-a-Mole achievement worth MoreAchievementValue, earned by a winner whose team
 * out-hits the other team by a wide margin.
 */
using TalroDor.Web.Data.Enums;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleHolyGuacaMoley : MatchPlayerAchievementBase
    {
        public WhackAMoleHolyGuacaMoley(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.WhackAMoleHolyGuacaMoley,
                  achievementCategoryType: AchievementCategoryType.WhackAMole,
                  description: DisplayResources.WhackAMoleHolyGuacaMoleyDescription,
                  achievementValue: MoreAchievementValue,
                  dependencyType: AchievementType.WhackAMole,
                  sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.WhackAMole)
                return false;

            // The other team is the first one in the match whose Id differs from the player's
            // MatchTeamId, and only that team is compared. A match with no other team returns
            // false below.
            var otherMatchTeam =
                matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);

            if (otherMatchTeam == null)
                return false;

            int threshold = 10;
            // Both totals are team figures, not the player's own hits. 24 against 14 gives 10 and
            // passes when the player won; 23 against 14 fails.
            int shotsHit = matchPlayer.MatchTeam.ShotsHitWhackAMole;
            int totalByOtherPlayer = otherMatchTeam.ShotsHitWhackAMole;

            return shotsHit - totalByOtherPlayer >= threshold && matchPlayer.Winner;
        }
    }
}
