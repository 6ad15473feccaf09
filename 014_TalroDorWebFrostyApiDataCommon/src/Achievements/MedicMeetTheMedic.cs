/*
 * Awards a medics-category achievement in a medics elimination match. It passes when at least five
 * killing hit events against medics on any team name the given player as shooter.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicMeetTheMedic : MatchPlayerAchievementBase
    {
        public MedicMeetTheMedic(SessionMode sessionMode)
            : base(AchievementType.MedicMeetTheMedic, AchievementCategoryType.MedicsOverall, DisplayResources.MedicMeetTheMedicDescription, 10, AchievementType.MedicsOverall, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.MedicsElimination)
            {
                return false;
            }

            var playerHits = new List<MatchEventHitTransportModel>();

            // Scans every team in the match, including the player's own, so kills of medics on the
            // same team count too.
            foreach (var team in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                foreach (var player in team.MatchPlayers.Where(mp => mp.RoleType == RoleType.Medic))
                {
                    // Each kill event is added separately, so killing the same medic three times
                    // counts three toward the total.
                    playerHits.AddRange(player.MatchEvents.OfType<MatchEventHitTransportModel>().Where(e => e.WasKilled && e.ShooterMatchPlayerId == matchPlayer.PlayerId));
                }
            }

            // Example: killing one medic three times and another twice gives 5 entries and
            // completes, while 4 entries does not.
            return playerHits.Count >= 5;
        }
    }
}
