/*
 * Counts wins in Swat mode across a player's match history. ApplyProgress stores the count in
 * CurrentValue, and CheckComplete reports completion at ten or more, in line with the 0 to 10
 * range handed to the base.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class SwatVeteran : MatchPlayerCollectionProgressAchievement
    {
        /// <summary>
        /// Tactical sessions get SwatVeteran under SwatRespawn and others get CovertOpsVeteran
        /// under CovertOpsRespawn; category and description are Swat for both.
        /// </summary>
        public SwatVeteran(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.SwatVeteran : AchievementType.CovertOpsVeteran, AchievementCategoryType.Swat, DisplayResources.SwatVeteranDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.SwatRespawn : AchievementType.CovertOpsRespawn, 0, 10, sessionMode)
        { }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            if (mode != GameModeType.Swat)
                return false;

            // Wins in other modes are skipped, so 9 Swat wins plus 5 wins elsewhere count as 9 and
            // the check fails.
            var count = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Swat && p.Winner);

            return count >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Swat && p.Winner);
        }
    }
}
