/*
 * Counts winning solo-versus-AI matches across the given records. ApplyProgress stores the count
 * as CurrentValue, and CheckComplete reports completion at ten or more, but only when called with
 * the solo-versus-AI game mode.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BlackHawkDownVeteran : MatchPlayerCollectionProgressAchievement
    {
        public BlackHawkDownVeteran(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownVeteran,
                   AchievementCategoryType.BlackHawkDown,
                   DisplayResources.BlackHawkDownVeteranDescription,
                   StandardScore,
                   AchievementType.BlackHawkDownBlackHawk,
                   0,
                   10,
                   sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.BlackHawkDownSoloVsAi)
            {
                // Each record is filtered by its own match's mode, so wins in other modes are not
                // counted: ten qualifying wins returns true and nine returns false. The literal 10
                // here matches the 10 passed to the base constructor.
                return playerMatches.Count(p => 
                    p.MatchTeam.Match.GameModeType == GameModeType.BlackHawkDownSoloVsAi 
                    && p.Winner) >= 10;
            }
            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // This repeats the filter in CheckComplete, so the stored progress and the completion
            // test always count the same records.
            CurrentValue = playerMatches.Count(p => 
                p.MatchTeam.Match.GameModeType == GameModeType.BlackHawkDownSoloVsAi 
                && p.Winner);
        }
    }
}
