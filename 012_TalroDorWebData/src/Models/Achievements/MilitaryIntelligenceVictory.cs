/*
 * Awards 10 points to any winner of a MissionIntelligenceMission1 match, with type, category,
 * description and parent chosen by session mode. Tactical gives MiVictory under MasterMi, and any
 * other mode gives MihVictory under MasterMih with the Bookworm category.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceVictory : MatchPlayerAchievementBase
    {
        public MilitaryIntelligenceVictory(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MiVictory : AchievementType.MihVictory,
                sessionMode == SessionMode.Tactical
                    ? AchievementCategoryType.MilitaryIntelligenceEliminator
                    : AchievementCategoryType.Bookworm,
                sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelVictoryDescription : DisplayResources.MissingHomeworkVictoryDescription,
                10,
                sessionMode == SessionMode.Tactical ? AchievementType.MasterMi : AchievementType.MasterMih, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Any other mode returns false before the Winner flag is read, so only this mode's
            // wins are credited.
            if (gameMode != GameModeType.MissionIntelligenceMission1)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
