/*
 * Tracks a Recon-mode achievement for winning ten Recon matches, counting wins across the player's
 * match history; CheckComplete and ApplyProgress use the same filter.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconVeteran : MatchPlayerCollectionProgressAchievement
    {
        public ReconVeteran(SessionMode sessionMode)
            : base(AchievementType.ReconVeteran,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconVeteranDescription,
                10,
                AchievementType.ReconVictory,
                0,
                10,
                sessionMode)
        {
        }

        /// <summary>
        /// Each entry needs MatchTeam and Match loaded, since the filter reads its match's mode;
        /// completion also requires the current mode to be Recon, and nine Recon wins stays false.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;
            return isRecon ? playerMatches
                                .Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Recon && p.Winner)
                                .Count() >= 10 : false;
        }

        /// <summary>
        /// Stores the count of Recon wins whatever the current mode is.
        /// </summary>
        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            CurrentValue = playerMatches.Where(p => p.MatchTeam.Match.GameModeType == GameModeType.Recon && p.Winner).Count();
        }
    }
}
