/*
 * Checks an Infection achievement for a surviving Player-role participant whose estimated health
 * at match end is at least 250. CheckHealth starts from the starting health and adds 50 for each
 * kill hit found through the helper collections. It then subtracts the sum of AmountHit over the
 * player's hit events.
 */
using TalroDor.Web.FrostyApi.Data.Common.Achievements.Helpers;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class InfectedMyBoomStick : MatchPlayerAchievementBase
    {
        public const int MinimalFinishingHealth = 250;

        public InfectedMyBoomStick(SessionMode sessionMode)
            : base(
                AchievementType.InfectedMyBoomStick,
                AchievementCategoryType.Infection,
                DisplayResources.InfectedMyBoomStickDescription,
                10,
                AchievementType.InfectedMaster,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer,
            GameModeType gameModeType)
        {
            return GameModeType.Infection.Equals(gameModeType)
                   && RoleType.Player.Equals(matchPlayer.RoleType)
                   && matchPlayer.Deaths.Equals(0)
                   && CheckHealth(matchPlayer);
        }

        private bool CheckHealth(TransferModels.MatchPlayerTransportModel matchPlayer)
        {
            // Every entry in MatchEventHits is summed, whatever its WasKilled value.
            var hitDamage = matchPlayer.MatchEventHits.Sum(x => x.AmountHit);
            var otherTeamCollection = new OtherTeamCollection(matchPlayer, RoleType.Infected);
            // Only hits with WasKilled set whose shooter id equals the player's PlayerId are
            // counted, and each one adds 50.
            var accumultedHealth = new MatchPlayersKilledByPlayer(otherTeamCollection, matchPlayer.PlayerId)
                .SelectMany(x => x.MatchEventHits.Where(n => n.WasKilled && n.ShooterMatchPlayerId.Equals(matchPlayer.PlayerId))).Count() * 50;

            // Example: StartingHealth 100 plus 4 kills (200) minus 40 damage gives 260, which
            // meets 250. With 3 kills the result is 210, which fails.
            return (((matchPlayer.StartingHealth + accumultedHealth) - hitDamage) >= MinimalFinishingHealth);
        }
    }
}
