/*
 * Awards 10 points under MasterReaper for landing at least 15 headshot hits in a single
 * MissionReaper match.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperWar : MatchPlayerAchievementBase
    {
        public ReaperWar(SessionMode sessionMode)
            : base(
                AchievementType.ReaperWar, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperWarDescription,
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

            // The threshold is inclusive, so exactly 15 headshots qualifies and 14 does not; kills
            // and outcome are ignored.
            return matchPlayer.ShotsHitHeadshot >= 15;
        }
    }
}
