/*
 * Awards an Infection achievement to a Player-role participant who finished without dying while
 * every other participant ended as Infected. The role and death checks run first, and only then
 * does IsOnlyGoodGuy walk the other match players.
 */
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedLoneSurvivor : MatchPlayerAchievementBase
    {
        public InfectedLoneSurvivor(SessionMode sessionMode)
            : base(
                AchievementType.InfectedLoneSurvivor,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedLoneSurvivorDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(TransferModels.MatchPlayerTransportModel matchPlayer,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && RoleType.Player.Equals(matchPlayer.RoleType)
                   && matchPlayer.Deaths.Equals(0)
                   && IsOnlyGoodGuy(matchPlayer);
        }

        private bool IsOnlyGoodGuy(MatchPlayerTransportModel matchPlayer)
        {
            var matchPlayerCollection = new AllOtherMatchPlayers(matchPlayer);

            // All returns true on an empty sequence, so if AllOtherMatchPlayers yields nobody the
            // check passes.
            return matchPlayerCollection.All(IsMatchPlayerInfected);
        }

        /// <summary>
        /// Any role other than Infected, including Player, fails this test and so makes
        /// IsOnlyGoodGuy return false.
        /// </summary>
        private bool IsMatchPlayerInfected(MatchPlayerTransportModel matchPlayer)
        {
            return RoleType.Infected.Equals(matchPlayer.RoleType);
        }
    }
}
