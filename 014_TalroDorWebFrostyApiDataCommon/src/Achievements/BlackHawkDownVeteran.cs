/*
 * Tracks DirtyBomb wins across a collection of match records and completes at RequiredMatches
 * wins. CheckComplete and ApplyProgress share one filter, a DirtyBomb match with Winner set, so
 * the progress value and the completion test agree.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BlackHawkDownVeteran: MatchPlayerCollectionProgressAchievement
    {
        /// <summary>
        /// It is passed to the base and also used as the threshold below, so one edit changes both.
        /// </summary>
        public const int RequiredMatches = 10;

        public BlackHawkDownVeteran(SessionMode sessionMode)
            : base(AchievementType.BlackHawkDownVeteran, AchievementCategoryType.BlackHawkDown, DisplayResources.BlackHawkDownVeteranDescription, 10, AchievementType.OperationsGameMode, 0, RequiredMatches, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.DirtyBomb)
            {
                // The bound is inclusive: 9 wins fails and 10 passes. A null collection throws
                // from Count.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DirtyBomb && p.Winner) >=
                       RequiredMatches;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // This runs whatever the game mode is. For example, 7 won DirtyBomb records give
            // CurrentValue 7.
            this.CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.DirtyBomb && p.Winner);
        }
    }
}
