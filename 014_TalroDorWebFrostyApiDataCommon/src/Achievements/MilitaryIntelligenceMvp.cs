/*
 * Awards an MVP achievement for a top player finish in a military intelligence match. It is filed
 * under the military intelligence category in arena sessions and under the missing homework
 * category otherwise.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceMvp : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Every session-dependent argument uses the same Arena test, so type, category,
        /// description and parent always come from the same family.
        /// </summary>
        public MilitaryIntelligenceMvp(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceMvp : AchievementType.HomeworkMvp, 
                sessionMode == SessionMode.Arena ? AchievementCategoryType.MilitaryIntelligenceOverall : AchievementCategoryType.MissingHomeworkOverall, 
                sessionMode == SessionMode.Arena ? DisplayResources.MilitaryIntelMvpDescription : DisplayResources.MissingHomeworkMvpDescription, 
                10, 
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOverall : AchievementType.MissingHomeworkOverall, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // The required game mode is military intelligence whatever family the session mode
            // chose for the type.
            return gameMode == GameModeType.MilitaryIntelligence && value.TopPlayerFinish;
        }
    }
}
