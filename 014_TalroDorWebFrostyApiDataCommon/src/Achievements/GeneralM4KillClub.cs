/*
 * Awards an achievement when the player made any kill with an M4 or M4G device in the match. The
 * match is found by walking from the player up through the team, then back down through all teams'
 * players and their events.
 */
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralM4KillClub : MatchPlayerAchievementBase
    {
        public GeneralM4KillClub(SessionMode sessionMode)
            : base(AchievementType.GeneralM4KillClub,
                AchievementCategoryType.General, DisplayResources.GeneralM4KillClubDescription,
                10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            var events = value.MatchTeam.Match.MatchTeams.SelectMany(x => x.MatchPlayers).SelectMany(x => x.MatchEvents);

            // Only hit events flagged WasKilled count, and ShooterMatchPlayerId must equal this
            // player's PlayerId; one qualifying kill is enough.
            return events.OfType<MatchEventHitTransportModel>().Any(x => x.WasKilled && (x.ShooterDeviceType == DeviceType.M4 || x.ShooterDeviceType == DeviceType.M4G) && x.ShooterMatchPlayerId == value.PlayerId);
        }
    }
}
