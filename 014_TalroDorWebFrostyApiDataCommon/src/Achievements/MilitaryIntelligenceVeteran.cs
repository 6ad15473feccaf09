/*
 * Tracks military intelligence wins across a player's matches on a 0 to 10 progress scale, filed
 * under the military intelligence family in arena sessions and the missing homework family
 * otherwise. ApplyProgress stores the win count as the current value. CheckComplete passes at ten
 * or more wins, but only while a military intelligence match is being evaluated.
 */
using System.Collections.Generic;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceVeteran : MatchPlayerCollectionProgressAchievement
    {
        /// <summary>
        /// The two plain numbers after the parent are the minimum and maximum progress values, 0
        /// and 10.
        /// </summary>
        public MilitaryIntelligenceVeteran(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceVeteran : AchievementType.HomeworkVeteran, 
                sessionMode == SessionMode.Arena ? AchievementCategoryType.MilitaryIntelligenceOverall : AchievementCategoryType.MissingHomeworkOverall, 
                sessionMode == SessionMode.Arena ? DisplayResources.MilitaryIntelVeteranDescription : DisplayResources.MissingHomeworkVeteranDescription,
                10, 
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOverall : AchievementType.MissingHomeworkOverall, 
                0, 
                10, 
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // Wins are matched on each match's own game mode. For example, twelve military
            // intelligence wins plus any number of other wins completes, while nine does not.
            return gameMode == GameModeType.MilitaryIntelligence && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MilitaryIntelligence && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // Uses the same filter as CheckComplete, so the stored value and completion agree; the
            // count is not capped at 10 here.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MilitaryIntelligence && p.Winner);
        }
    }
}
