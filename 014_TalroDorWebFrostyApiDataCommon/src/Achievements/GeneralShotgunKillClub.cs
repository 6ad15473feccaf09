/*
 * Completes when the player landed a killing shotgun hit in the match. Hit events are gathered
 * from every player on every team, so the kill is found whichever player's event list holds it,
 * and then they are filtered by shooter id.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralShotgunKillClub : MatchPlayerAchievementBase
    {
        public GeneralShotgunKillClub(SessionMode sessionMode)
            : base(AchievementType.GeneralShotgunKillClub,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralShotgunKillClubDescription,
                10,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // This walks from the player up to its team's match, so MatchTeam and its Match must
            // be populated on the model.
            var matchEvents = value.MatchTeam.Match.MatchTeams
                .SelectMany(x => x.MatchPlayers)
                .SelectMany(x => x.MatchEvents).AsEnumerable();

            return matchEvents.OfType<MatchEventHitTransportModel>()
                .Any(x => x.WasKilled
                    && x.ShooterDeviceType == DeviceType.Shotgun
                    && x.ShooterMatchPlayerId == value.PlayerId);
        }
    }
}
