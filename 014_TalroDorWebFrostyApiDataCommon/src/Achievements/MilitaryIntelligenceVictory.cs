/*
 * Awards a victory achievement to a player on the winning side of a military intelligence match.
 * Arena sessions get the military intelligence type, category, description and parent, and every
 * other session mode gets the missing homework ones.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceVictory : MatchPlayerAchievementBase
    {
        /// <summary>
        /// The score is fixed at 10 for both session families.
        /// </summary>
        public MilitaryIntelligenceVictory(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceVictory : AchievementType.HomeworkVictory, 
                sessionMode == SessionMode.Arena ? AchievementCategoryType.MilitaryIntelligenceOverall : AchievementCategoryType.MissingHomeworkOverall, 
                sessionMode == SessionMode.Arena ? DisplayResources.MilitaryIntelVictoryDescription : DisplayResources.MissingHomeworkVictoryDescription, 
                10, 
                sessionMode == SessionMode.Arena ? AchievementType.MilitaryIntelligenceOverall : AchievementType.MissingHomeworkOverall, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // The mode test comes first, so a win in any other game mode returns false before
            // Winner is read.
            if (gameMode != GameModeType.MilitaryIntelligence)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
