/*
 * Tracks Sniper wins across a player's match history. ApplyProgress stores the number of won
 * Sniper matches as CurrentValue toward the MoreAchievementThreshold goal. CheckComplete uses the
 * same count to decide completion, and progress starts at 0 through the constructor's
 * currentValue.
 */
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SniperVeteran : MatchPlayerCollectionProgressAchievement
    {
        public SniperVeteran(SessionMode sessionMode)
              : base(
                  achievementType: AchievementType.SniperVeteran,
                  achievementCategoryType: AchievementCategoryType.Sniper,
                  description: DisplayResources.SniperVeteranDescription,
                  achievementValue: DefaultAchievementValue,
                  dependency: AchievementType.Sniper,
                  currentValue: 0,
                  goal: MoreAchievementThreshold,
                  sessionMode: sessionMode)
        {
        }

        /// <summary>
        /// Each match's mode is read through MatchTeam.Match, so every entry needs that chain
        /// populated. The gameMode argument only gates the check to Sniper, and an empty history
        /// counts 0 and fails.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            return gameMode == GameModeType.Sniper &&
                   playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Sniper && p.Winner) >= MoreAchievementThreshold;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Replaces the previous value instead of adding to it, so passing only part of the
            // history lowers the progress shown.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Sniper && p.Winner);
        }
    }
}
