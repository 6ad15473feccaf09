/*
 * Awards 10 points under MasterReaper to the top finisher of a MissionReaper match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperMvp : MatchPlayerAchievementBase
    {
        public ReaperMvp(SessionMode sessionMode)
            : base(
                AchievementType.ReaperMvp, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperMvpDescription,
                10,
                AchievementType.MasterReaper, 
                sessionMode)
        {
        }
        
        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Both the mode and TopPlayerFinish must hold, so a top finish in any other mode
            // returns false.
            return gameMode == GameModeType.MissionReaper && value.TopPlayerFinish;
        }
    }
}
