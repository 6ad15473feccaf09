/*
 * Awards a Juggernaut-category achievement to the player who landed the first recorded killing hit
 * on the match's juggernaut in a GrubHunt game. The session mode picks the single-player or online
 * achievement type. The same test picks Juggernaut or JuggernautOnline, the type MasterJuggernaut
 * uses as its own.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Common.Constants;
    public class JuggernautUnmasked : MatchPlayerAchievementBase
    {
        public JuggernautUnmasked(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.SinglePlayer ? (AchievementType)Achievements.JuggernautUnmasked : (AchievementType)Achievements.JuggernautUnmaskedOnline,
                AchievementCategoryType.Juggernaut,
                DisplayResources.JuggernautUnmaskedDescription,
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
            // Teams are scanned in order, and the first player with the Juggernaut role is used;
            // the break stops a later team without one from resetting the variable to null.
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

            // Only the juggernaut's first killing hit counts: if player 7 killed it and then
            // player 9 did, player 9 does not complete this.
            var matchEvent = juggernaut.MatchEvents.OfType<MatchEventHitTransportModel>().FirstOrDefault(j => j.WasKilled);

            return matchEvent != null && matchEvent.ShooterMatchPlayerId == matchPlayer.PlayerId;
        }
    }
}
