/*
 * Counts Fides wins over a collection of match records and completes at RequiredMatches. The
 * completion test and ApplyProgress share one filter, a Fides match with Winner set, so the
 * progress value and the result stay consistent.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgVeteran: MatchPlayerCollectionProgressAchievement
    {
        /// <summary>
        /// It is passed to the base and also used as the threshold below, so one edit changes both.
        /// </summary>
        public const int RequiredMatches = 10;

        /// <summary>
        /// Ranked selects BorgVeteranLong and BorgLong; other session modes select the Short pair.
        /// </summary>
        public BorgVeteran(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgVeteranLong : AchievementType.BorgVeteranShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgVeteranDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  0,
                  RequiredMatches,
                  sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.Fides)
            {
                // The bound is inclusive: 10 wins passes and 9 fails. A null collection throws
                // from Count.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Fides && p.Winner) >=
                       RequiredMatches;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // There is no game mode argument here. CurrentValue is the raw win count, so 4 Fides
            // wins give 4.
            this.CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Fides && p.Winner);
        }
    }
}
