/*
 * Tracks Whack-a-Mole wins across a player's match history, counting matches whose recorded mode
 * is Whack-a-Mole and which the player won.
 */
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class WhackAMoleVeteran : MatchPlayerCollectionProgressAchievement
    {
        public WhackAMoleVeteran(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.WhackAMoleVeteran,
                  achievementCategoryType: AchievementCategoryType.WhackAMole,
                  description: DisplayResources.WhackAMoleVeteranDescription,
                  achievementValue: DefaultAchievementValue,
                  dependency: AchievementType.WhackAMole,
                  currentValue: 0,
                  goal: MoreAchievementThreshold,
                  sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.WhackAMole)
                return false;

            // Each entry's mode is read through MatchTeam.Match, so that chain must be populated.
            // Completion needs 10 such wins, while progress is reported against the
            // MoreAchievementThreshold goal. An empty history gives 0.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.WhackAMole && p.Winner) >=
                   10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Uses the same filter as CheckComplete and replaces the previous value rather than
            // adding to it.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.WhackAMole && p.Winner);
        }
    }
}
