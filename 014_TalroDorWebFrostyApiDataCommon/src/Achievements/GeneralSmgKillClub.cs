/*
 * Completes when the player landed a killing SMG hit in the match. It searches the hit events of
 * every player on every team, so the kill is found whichever list stores it.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSmgKillClub : MatchPlayerAchievementBase
    {
        public GeneralSmgKillClub(SessionMode sessionMode)
            : base(AchievementType.GeneralSmgKillClub,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralSmgKillClubDescription,
                10,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            var matchEvents = value.MatchTeam.Match.MatchTeams
                .SelectMany(x => x.MatchPlayers)
                .SelectMany(x => x.MatchEvents).AsEnumerable();

            // OfType drops events that are not hits. A hit counts only if it killed, came from an
            // SMG, and has this player as its shooter.
            return matchEvents.OfType<MatchEventHitTransportModel>()
                .Any(x => x.WasKilled
                    && x.ShooterDeviceType == DeviceType.Smg
                    && x.ShooterMatchPlayerId == value.PlayerId);
        }
    }
}
