/*
 * Awards 10 points under MasterReaper to any player on the winning side of a MissionReaper match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperVictory : MatchPlayerAchievementBase
    {
        public ReaperVictory(SessionMode sessionMode)
            : base(
                AchievementType.ReaperVictory, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperVictoryDescription,
                10,
                AchievementType.MasterReaper, 
                sessionMode)
        {
        }


        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Other modes return false before the Winner flag is consulted, so wins elsewhere
            // never count.
            if (gameMode != GameModeType.MissionReaper)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
