/*
 * Completes when, in a GrubHunt match, the juggernaut is recorded as the shooter of at least three
 * killing hits among the player's own match events. It finds the juggernaut the same way
 * JuggernautUnmasked does, but it reads the hits stored on this player rather than those stored on
 * the juggernaut.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class JuggernautZergRush : MatchPlayerAchievementBase
    {
        public JuggernautZergRush(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.JuggernautZergRush : (AchievementType)Achievements.JuggernautZergRushOnline,
                AchievementCategoryType.Juggernaut,
                DisplayResources.JuggernautZergRushDescription,
                10,
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.Juggernaut : (AchievementType)Achievements.JuggernautOnline,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.GrubHunt)
            {
                return false;
            }

            MatchPlayerTransportModel juggernaut = null;
            foreach (var matchTeam in matchPlayer.MatchTeam.Match.MatchTeams)
            {
                juggernaut = matchTeam.MatchPlayers.FirstOrDefault(mp => mp.RoleType == RoleType.Juggernaut);
                if (juggernaut != null)
                {
                    break;
                }
            }

            if (juggernaut == null)
            {
                return false;
            }

            // Two kills by the juggernaut and one by another player count as 2, so this returns
            // false; the lambda can use juggernaut because the null case has already returned.
            return matchPlayer.MatchEvents.OfType<MatchEventHitTransportModel>().Count(e => e.WasKilled && e.ShooterMatchPlayerId == juggernaut.PlayerId) >= 3;
        }
    }
}
