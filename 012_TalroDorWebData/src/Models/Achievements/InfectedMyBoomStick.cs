/*
 * Completes a Zombies-mode achievement for a GoodGuy-role player with no deaths whose estimated
 * finishing health is at least 250.
 */
using System.Linq;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedMyBoomStick : MatchPlayerAchievementBase
    {
        public const int MinimalFinishingHealth = 250;

        public InfectedMyBoomStick(Enums.SessionMode sessionMode) : base(AchievementType.InfectedMyBoomStick, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedMyBoomStickDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            if (GameModeType.Zombies.Equals(gameModeType))
            {
                if (RoleType.GoodGuy.Equals(matchPlayer.RoleType))
                {
                    if (matchPlayer.Deaths.Equals(0))
                    {
                        return CheckHealth(matchPlayer);
                    }
                }
            }

            return false;
        }

        private bool CheckHealth(MatchPlayer matchPlayer)
        {
            // Sums AmountHit over the player's own MatchEventHits as the total damage taken.
            var damageTaken = matchPlayer.MatchEventHits.Sum(x => x.AmountHit);
            // Each kill event this player scored on a player from the Zombie-team collection adds
            // 50 health, and a zombie killed twice counts twice.
            var heal = new MatchPlayersKilledByPlayer(new OtherTeamCollection(matchPlayer, RoleType.Zombie), matchPlayer.PlayerId)
                .SelectMany(x => x.MatchEventHits
                    .Where(n => n.WasKilled && n.ShooterMatchPlayerId.Equals(matchPlayer.PlayerId)))
                .Count() * 50;
            // Example: StartingHealth 100, five kills giving 250, and 80 damage taken gives 270,
            // which passes. With 150 damage taken the result is 200, which fails.
            var finishingHealth = matchPlayer.StartingHealth + heal - damageTaken;
            return finishingHealth >= MinimalFinishingHealth;
        }
    }
}
