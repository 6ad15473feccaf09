/*
 * Counts Alamo wins across the given match records. ApplyProgress stores that count as
 * CurrentValue, and CheckComplete reports completion once it reaches MinimumWinCount, but only
 * when called with the Alamo game mode.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class AlamoVeteran : MatchPlayerCollectionProgressAchievement
    {
        private const int MinimumWinCount = 10;

        public AlamoVeteran(SessionMode sessionMode)
            : base(AchievementType.AlamoVeteran,
                   AchievementCategoryType.Alamo,
                   DisplayResources.AlamoVeteranDescription,
                   StandardScore,
                   AchievementType.AlamoDoYouReadMe,
                   0,
                   10,
                   sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Alamo)
            {
                return false;
            }
            // The gameMode argument only gates the check. Each record is filtered by its own
            // match's mode, so wins in other modes are ignored; nine Alamo wins plus five other
            // wins still returns false.
            return value.Count(x => x.MatchTeam.Match.GameModeType == GameModeType.Alamo && x.Winner) >= MinimumWinCount;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> currentValue)
        {
            // This uses the same filter as CheckComplete, so the progress shown and the completion
            // test count the same wins.
            CurrentValue = currentValue.Count(x => x.MatchTeam.Match.GameModeType == GameModeType.Alamo && x.Winner);
        }
    }
}
