/*
 * Grants a Recon-mode achievement to a winning player whose team out-captured the opposing team by
 * at least ten recon captures.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReconMissionImpossible : MatchPlayerAchievementBase
    {
        public ReconMissionImpossible(SessionMode sessionMode)
            : base(AchievementType.ReconMissionImpossible,
                AchievementCategoryType.MatchModeRecon,
                DisplayResources.ReconMissionImpossibleDescription,
                20,
                AchievementType.ReconVictory,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            bool isRecon = gameMode == GameModeType.Recon;

            if (isRecon)
            {
                // The opponent is the first team whose Id differs from the player's MatchTeamId;
                // with more than two teams only that one is compared.
                MatchTeamTransportModel opponentTeam = matchPlayer.MatchTeam.Match.MatchTeams.FirstOrDefault(t => t.Id != matchPlayer.MatchTeamId);
                if (opponentTeam == null)
                    return false;

                // Uses team totals, not the player's own captures: 14 against 3 gives 11, which
                // qualifies with a win, while 12 against 3 gives 9 and fails.
                int shotsHitDifference = matchPlayer.MatchTeam.ShotsHitReconCaptures - opponentTeam.ShotsHitReconCaptures;

                return matchPlayer.Winner && shotsHitDifference >= 10;
            }
            else
                return false;
        }
    }
}
