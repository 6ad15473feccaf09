/*
 * Completes a Zombies-mode achievement for a GoodGuy-role player who never died and whose every
 * other match player has the Zombie role.
 */
using System.Linq;
using TalroDor.Web.Data.Models.Achievements.Helpers;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedLoneSurvivor : MatchPlayerAchievementBase
    {
        public InfectedLoneSurvivor(Enums.SessionMode sessionMode) : base(AchievementType.InfectedLoneSurvivor, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedLoneSurvivorDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Each failed condition falls through to the single return false at the end.
            if (GameModeType.Zombies.Equals(gameModeType))
            {
                if (RoleType.GoodGuy.Equals(matchPlayer.RoleType))
                {
                    if (matchPlayer.Deaths.Equals(0))
                    {
                        return IsOnlyGoodGuy(matchPlayer);
                    }
                }
            }

            return false;
        }

        private bool IsOnlyGoodGuy(MatchPlayer matchPlayer)
        {
            var allOtherPlayers = new AllOtherMatchPlayers(matchPlayer);

            // All returns true on an empty sequence, so a player with no other players in the
            // match also completes it.
            return allOtherPlayers.All(IsMatchPlayerInfected);
        }

        private bool IsMatchPlayerInfected(MatchPlayer matchPlayer)
        {
            return RoleType.Zombie.Equals(matchPlayer.RoleType);
        }
    }
}
