/*
 * Grants a bell-mode victory achievement when the match was in SchoolBell mode and the player's
 * Winner flag is set. Production maps it to the HellsBells type, category and description. Other
 * modes map it to the SchoolBell type under the Frosty category.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsVictory : MatchPlayerAchievementBase
    {
        public HellsBellsVictory(SessionMode sessionMode) : 
            base(
                sessionMode == SessionMode.Production
                    ? AchievementType.HellsBellsVictory
                    : AchievementType.SchoolBellVictory,
                sessionMode == SessionMode.Production
                    ? AchievementCategoryType.SchoolBell
                    : AchievementCategoryType.Frosty,
                sessionMode == SessionMode.Production
                    ? DisplayResources.HellsBellsVictoryDescription
                    : DisplayResources.SchoolBellVictoryDescription,
                10,
                sessionMode == SessionMode.Production
                    ? AchievementType.HellsBellsMaster
                    : AchievementType.SchoolBellMaster,
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Any other mode is rejected before Winner is read, so wins in other modes never
            // count.
            if (gameMode != GameModeType.SchoolBell)
                return false;

            return matchPlayer.Winner;
        }
    }
}
