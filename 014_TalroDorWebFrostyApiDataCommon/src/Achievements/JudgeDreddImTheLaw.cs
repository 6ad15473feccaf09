/*
 * Awards a JudgeDredd achievement when the given player is recorded as the killing shooter on a
 * hit event held by any Arbitrator in the match. The constructor picks the Simple achievement and
 * parent types for SessionMode.Simple and the Advanced ones for every other mode.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddImTheLaw : MatchPlayerAchievementBase
    {
        public JudgeDreddImTheLaw(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddImTheLawSimple
                    : AchievementType.JudgeDreddImTheLawAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddImTheLawDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.JudgeDredd)
            {
                return false;
            }

            // Walks every team of the match, not only the player's own, so an Arbitrator on any
            // side counts.
            var allArbitrators = new List<MatchPlayerTransportModel>();
            foreach (var matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                allArbitrators.AddRange(matchTeam.MatchPlayers.Where(mp => mp.RoleType == RoleType.Arbitrator));
            }

            // Any over an empty list would also give false; this returns early without scanning
            // any events.
            if (allArbitrators.Count == 0)
            {
                return false;
            }

            // Only MatchEventHitTransportModel entries among each Arbitrator's events are
            // examined, and the shooter id is compared against matchPlayer.PlayerId.
            bool result = allArbitrators.Any(x => x.MatchEvents.OfType<MatchEventHitTransportModel>().Any(
                h => h.WasKilled && h.ShooterMatchPlayerId == matchPlayer.PlayerId));
            return result;
        }
    }
}
