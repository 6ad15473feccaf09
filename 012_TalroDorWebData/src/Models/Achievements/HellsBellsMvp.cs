/*
 * HellsBells match achievement, worth 10, completed when the player has TopPlayerFinish set in a
 * HellsBells match. Tactical mode selects the HellsBells type, category, description and master
 * parent; other modes select the School ones.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsMvp : MatchPlayerAchievementBase
    {
        public HellsBellsMvp(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMvp : AchievementType.SchoolBellMvp, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsMvpDescription : DisplayResources.SchoolBellMvpDescription, 10, new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The game mode is checked first, so a top finish in any other mode does not count.
            // Winning is not required.
            return gameMode == GameModeType.HellsBells && value.TopPlayerFinish;
        }
    }
}
