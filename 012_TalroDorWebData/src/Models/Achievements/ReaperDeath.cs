/*
 * Awards 10 points under MasterReaper for a MissionReaper match with a kills-to-deaths ratio of at
 * least 4.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperDeath : MatchPlayerAchievementBase
    {
        public ReaperDeath(SessionMode sessionMode)
            : base(
                AchievementType.ReaperDeath, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperDeathDescription,
                10,
                AchievementType.MasterReaper, 
                sessionMode)
        {
        }
        
        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.MissionReaper)
            {
                return false;
            }

            // With zero deaths, kills alone serve as the ratio, which avoids dividing by zero.
            // Integer division truncates, so 9 kills and 2 deaths give 4 and pass, while 7 and 2
            // give 3 and fail.
            return (matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths) >= 4;
        }
    }
}
