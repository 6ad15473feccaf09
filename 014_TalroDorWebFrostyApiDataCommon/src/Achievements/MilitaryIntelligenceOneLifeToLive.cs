/*
 * Awards the one-life achievement to a player who won a military intelligence match without dying.
 * It belongs to the military intelligence family when the session is arena and to the missing
 * homework family otherwise.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceOneLifeToLive : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Any session mode other than Arena selects the homework values for all four
        /// session-dependent arguments.
        /// </summary>
        public MilitaryIntelligenceOneLifeToLive(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOneLifeToLive : AchievementType.HomeworkOneLifeToLive, 
                sessionMode == SessionMode.Arena ? AchievementCategoryType.MilitaryIntelligenceOverall : AchievementCategoryType.MissingHomeworkOverall, 
                sessionMode == SessionMode.Arena ? DisplayResources.MilitaryIntelOneLifeToLiveDescription : DisplayResources.MissingHomeworkOneLifeToLiveDescription, 
                10, 
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOverall : AchievementType.MissingHomeworkOverall, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // All three conditions must hold: a winner with one death does not complete, and
            // neither does an unbeaten player on the losing side.
            return gameMode == GameModeType.MilitaryIntelligence && value.Winner && value.Deaths == 0;
        }
    }
}
