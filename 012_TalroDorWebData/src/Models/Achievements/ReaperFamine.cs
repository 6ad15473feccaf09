/*
 * Awards 10 points under MasterReaper for finishing a MissionReaper match without dying, whatever
 * the outcome or kill count.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperFamine : MatchPlayerAchievementBase
    {
        public ReaperFamine(SessionMode sessionMode)
            : base(
                AchievementType.ReaperFamine, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperFamineDescription,
                10,
                AchievementType.MasterReaper, 
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.MissionReaper)
            {
                return false;
            }

            // Only deaths matter here, so a losing player with zero deaths still qualifies, while
            // a winner who died once does not.
            return value.Deaths == 0;
        }
    }
}
