/*
 * Completes a Zombies-mode achievement when the player has TopPlayerFinish set. In any other game
 * mode it never completes.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class InfectedMvp : MatchPlayerAchievementBase
    {
        public InfectedMvp(Enums.SessionMode sessionMode) : base(AchievementType.InfectedMvp, 
            AchievementCategoryType.ZombieMode,
            DisplayResources.InfectedMvpDescription,
            10, AchievementType.InfectedMaster, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameModeType)
        {
            // Role, kills and deaths are not checked, so either a zombie or a good guy can earn
            // it.
            return GameModeType.Zombies.Equals(gameModeType) 
                && matchPlayer.TopPlayerFinish;
        }
    }
}
