/*
 * Completes for a Recon winner whose team beat the other team's ShotsHitReconCaptures by at least
 * ten.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ReconMissionImpossible : MatchPlayerAchievementBase
    {
        #region Constructor
        public ReconMissionImpossible(Enums.SessionMode sessionMode)
            : base(Common.Enums.AchievementType.ReconMissionImpossible, Common.Enums.AchievementCategoryType.Recon, DisplayResources.ReconMissionImpossibleDescription, 20, Common.Enums.AchievementType.MasterRecon, sessionMode)
        {
        }
        #endregion Constructor

        #region Public Methods
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Recon)
            {
                return false;
            }

            // Takes the first team with a different Id. In a match with more than two teams, only
            // that one is compared.
            var otherMatchTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);

            // A match listing only the player's own team yields null here, which returns false.
            if (otherMatchTeam == null)
            {
                return false;
            }

            // For example, own team 14 and other team 3 gives 11, meeting the 10 required below. A
            // negative difference always fails.
            var playerScoreDifference = matchPlayer.MatchTeam.ShotsHitReconCaptures - otherMatchTeam.ShotsHitReconCaptures;

            return matchPlayer.Winner &&
                   playerScoreDifference >= 10;
        }
        #endregion Public Methods
    }
}
