/*
 * Awards 10 points under MasterMedic when, in a MissionMedic match, the player killed medics at
 * least five times. The count comes from the kill hits recorded on medics across every team of the
 * match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicMeetTheMedic : MatchPlayerAchievementBase
    {
        public MedicMeetTheMedic(SessionMode sessionMode)
            : base(
                AchievementType.MedicMeetTheMedic, 
                AchievementCategoryType.MissionMedic, 
                DisplayResources.MedicMeetTheMedicDescription,
                10,
                AchievementType.MasterMedic, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.MissionMedic)
            {
                return false;
            }

            // Gathers qualifying hits from medics on every team, the player's own team included.
            // Each medic's MatchEvents are filtered to kill hits whose shooter id matches the
            // player's PlayerId.
            var hits = new List<MatchEventHit>();

            foreach (var matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                foreach (var medic in matchTeam.MatchPlayers.Where(mp => mp.RoleType == RoleType.Medic))
                {
                    hits.AddRange(medic.MatchEvents.OfType<MatchEventHit>().Where(
                        e => e.WasKilled && e.ShooterMatchPlayerId == matchPlayer.PlayerId));
                }
            }

            // For example, one medic with three such hits and another with two give 5, which
            // completes the achievement.
            return hits.Count >= 5;
        }
    }
}
