/*
 * HellsBells match achievement, worth 10, completed by winning a HellsBells match. Tactical mode
 * selects the HellsBells type, category, description and master parent; other modes select the
 * School ones.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsVictory : MatchPlayerAchievementBase
    {
        public HellsBellsVictory(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsVictory : AchievementType.SchoolBellVictory, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsVictoryDescription : DisplayResources.SchoolBellVictoryDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Returns false in any other game mode, even when the player won.
            if (gameMode != GameModeType.HellsBells)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
