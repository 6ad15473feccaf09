/*
 * Awards an achievement when the player made a kill with the Saw device in the match reached
 * through the player's team.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSawKillClub : MatchPlayerAchievementBase
    {
        public GeneralSawKillClub(SessionMode sessionMode)
            : base(AchievementType.GeneralSawKillClub,
                AchievementCategoryType.General, DisplayResources.GeneralSawKillClubDescription,
                10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Events are gathered from every player on every team, then matched to this player by
            // ShooterMatchPlayerId, so the kill counts whichever player's list holds it. The
            // achievement type is the same in both session modes.
            var events = value.MatchTeam.Match.MatchTeams.SelectMany(x => x.MatchPlayers).SelectMany(x => x.MatchEvents);

            return events.OfType<MatchEventHitTransportModel>().Any(x => x.WasKilled && x.ShooterDeviceType == DeviceType.Saw && x.ShooterMatchPlayerId == value.PlayerId);
        }
    }
}
