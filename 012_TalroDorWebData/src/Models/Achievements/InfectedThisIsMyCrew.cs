/*
 * Decides a per-match Infected achievement. The player must finish in the Player role with zero
 * deaths, and at least three members of the AllOtherMatchPlayers helper must also hold the Player
 * role. CheckComplete runs the cheap field tests first and only then builds the helper, whose
 * members are counted through IsPlayer.
 */
using TalroDor.Web.Data.Models.Achievements.Helpers;
using System;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Guards;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedThisIsMyCrew : MatchPlayerAchievementBase
    {
        #region Constants
        /// <summary>
        /// Inclusive threshold: three Player-role members qualify, two do not.
        /// </summary>
        public const Int32 MinimalNumberOfSurvivors = 3;
        #endregion Constants

        #region Constructor
        public InfectedThisIsMyCrew(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.InfectedThisIsMyCrew, Common.Enums.AchievementCategoryType.Infected, DisplayResources.InfectedThisIsMyCrewDescription, 10, Common.Enums.AchievementType.MasterInfected, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override Boolean CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // The && chain short-circuits, so the helper is only built and enumerated once mode,
            // role and zero deaths already hold.
            return gameModeType.Equals(GameModeType.Infected) &&
                   matchPlayer.RoleType.Equals(RoleType.Player) &&
                   matchPlayer.Deaths.Equals(0) &&
                   this.AreThereEnoughSurvivors(matchPlayer);
        }
        #endregion Public Methods

        #region Private Methods
        private Boolean AreThereEnoughSurvivors(MatchPlayer matchPlayer)
        {
            var allOtherMatchPlayers = new AllOtherMatchPlayers(matchPlayer);

            // IsPlayer serves as the Count predicate. For example, roles Player, Player, Player
            // and Infected give 3, which meets the minimum.
            return allOtherMatchPlayers.Count(this.IsPlayer) >= MinimalNumberOfSurvivors;
        }

        private Boolean IsPlayer(MatchPlayer matchPlayer)
        {
            return matchPlayer.RoleType.Equals(RoleType.Player);
        }
        #endregion Private Methods
    }
}
