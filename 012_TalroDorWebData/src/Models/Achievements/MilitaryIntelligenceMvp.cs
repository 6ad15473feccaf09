/*
 * Awards 10 points to the top finisher of a MissionIntelligenceMission1 match. The session mode
 * picks the type, category, description and parent: Tactical gives the MiMvp and MasterMi set, and
 * any other mode gives the MihMvp and MasterMih set with the Bookworm category.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceMvp : MatchPlayerAchievementBase
    {
        public MilitaryIntelligenceMvp(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MiMvp : AchievementType.MihMvp,
                sessionMode == SessionMode.Tactical
                    ? AchievementCategoryType.MilitaryIntelligenceEliminator
                    : AchievementCategoryType.Bookworm,
                sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelMvpDescription : DisplayResources.MissingHomeworkMvpDescription,
                10,
                sessionMode == SessionMode.Tactical ? AchievementType.MasterMi : AchievementType.MasterMih, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // The game mode passed in must match as well, so a top finish elsewhere does not
            // count.
            return gameMode == GameModeType.MissionIntelligenceMission1 && value.TopPlayerFinish;
        }
    }
}
