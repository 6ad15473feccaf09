/*
 * Platoon achievement requiring that every round before the last held one event per team member,
 * and that the team's furthest round is beyond three.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class PlatoonTakeThePain
        : MatchPlayerAchievementBase
    {
        public PlatoonTakeThePain(SessionMode sessionMode)
            : base(AchievementType.TakeThePain, AchievementCategoryType.Platoon, DisplayResources.PlatoonTakeThePainDescription, 10, AchievementType.FrostyApi, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon)
                return false;

            var roundEventMap = matchPlayer.MatchTeam.PlatoonRoundEventMap();

            // Every entry except the highest key must hold exactly one event per team member. For
            // example, with 4 players each earlier round needs 4 events, while the final round may
            // hold any count.
            var allRounds = roundEventMap.All(x => x.Value.Count == matchPlayer.MatchTeam.MatchPlayers.Count || x.Key == roundEventMap.Keys.Max());

            var finalRound = matchPlayer.MatchTeam.PlatoonFurthestRound();

            // A furthest round of 3 fails and 4 passes.
            return finalRound > 3 && allRounds;
        }
    }
}
