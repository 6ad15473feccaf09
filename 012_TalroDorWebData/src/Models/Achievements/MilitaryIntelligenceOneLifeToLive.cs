/*
 * Awards 10 points for winning a MissionIntelligenceMission1 match without dying. A Tactical
 * session uses the MiOneLifeToLive type under MasterMi, and any other mode uses MihOneLifeToLive
 * under MasterMih with the Bookworm category.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceOneLifeToLive : MatchPlayerAchievementBase
    {
        public MilitaryIntelligenceOneLifeToLive(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MiOneLifeToLive : AchievementType.MihOneLifeToLive, 
                sessionMode == SessionMode.Tactical
                    ? AchievementCategoryType.MilitaryIntelligenceEliminator
                    : AchievementCategoryType.Bookworm,
                sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelOneLifeToLiveDescription : DisplayResources.MissingHomeworkOneLifeToLiveDescription,
                10,
                sessionMode == SessionMode.Tactical ? AchievementType.MasterMi : AchievementType.MasterMih, 
                sessionMode)
        {
        }
        
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // All three conditions must hold (the right mode, a win and zero deaths), so a winner
            // who died once, or a deathless loser, returns false.
            return gameMode == GameModeType.MissionIntelligenceMission1 && value.Winner && value.Deaths == 0;
        }
    }
}
