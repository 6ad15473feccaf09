/*
 * Tracks SafeCracker wins across a player's match history. ApplyProgress stores the win count in
 * CurrentValue, and CheckComplete reports completion once that count reaches ten, in line with the
 * 0 to 10 range passed to the base.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SafeCrackerVeteran : MatchPlayerCollectionProgressAchievement
    {
        public SafeCrackerVeteran(SessionMode sessionMode)
            : base(AchievementType.SafeCrackerVeteran, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerVeteranDescription,
            10, AchievementType.GameModeMatch, 0, 10, sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // The filter below also tests each match's own mode, so this guard only decides
            // whether the check runs for the current mode.
            if (mode != GameModeType.SafeCracker)
                return false;

            var count = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SafeCracker && p.Winner);

            return count >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Uses the same filter as CheckComplete and assigns the count as computed, with no
            // clamp here, so twelve qualifying wins give 12.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SafeCracker && p.Winner);
        }
    }
}
