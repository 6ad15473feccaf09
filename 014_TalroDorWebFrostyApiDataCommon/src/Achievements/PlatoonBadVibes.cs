/*
 * Awards a platoon achievement to a winning player whose team beat an opposing all-VIP team. That
 * VIP team must have at least two more players than the winner's team.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using System.Linq;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class PlatoonBadVibes : MatchPlayerAchievementBase
    {
        /// <summary>
        /// The margin by which the VIP team must outnumber the winner's team.
        /// </summary>
        private const int MinimumAdditionalPlayers = 2;

        public PlatoonBadVibes(SessionMode sessionMode)
            : base(AchievementType.PlatoonBadVibes, AchievementCategoryType.PlatoonOverall, DisplayResources.PlatoonBadVibesDescription, 10, AchievementType.PlatoonOverall, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Platoon || !matchPlayer.Winner)
            {
                return false;
            }

            // Picks the first other team whose players all have the VIP role. Except removes the
            // player's own team even if it qualifies.
            var vipTeam = matchPlayer.MatchTeam.Match.MatchTeams.Where(x => x.MatchPlayers.All(y => y.RoleType == RoleType.Vip)).Except(new[] { matchPlayer.MatchTeam }).FirstOrDefault();
            // Example: a VIP team of 6 minus 2 gives 4, so a winning team of 4 completes and a
            // team of 5 does not.
            return vipTeam != null && vipTeam.MatchPlayers.Count() - MinimumAdditionalPlayers >= matchPlayer.MatchTeam.MatchPlayers.Count();
        }
    }
}
