/*
 * Counts a player's won Recon matches across a collection, toward the 10 passed to the base.
 * ApplyProgress stores the count, and CheckComplete tests the same count against 10.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconVeteran : MatchPlayerCollectionProgressAchievement
    {
        #region Constructor
        public ReconVeteran(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconVeteran, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconVeteranDescription, 10, Common.Enums.AchievementType.MasterRecon, 0, 10, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Recon)
            {
                return false;
            }

            // Each match's own GameModeType decides which entries count; the gameMode argument
            // only gates the call. For example, 12 entries containing 10 Recon wins give true.
            return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Recon && p.Winner) >= 10;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Uses the same predicate as CheckComplete, so the stored value and the test agree.
            this.CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Recon && p.Winner);
        }
        #endregion Public Methods
    }
}
