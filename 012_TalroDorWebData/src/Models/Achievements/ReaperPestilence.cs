/*
 * Tracks top finishes, rather than wins, in MissionReaper matches across a player's history toward
 * a target of 5, worth 10 points under MasterReaper.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperPestilence : MatchPlayerCollectionProgressAchievement
    {
        public ReaperPestilence(SessionMode sessionMode)
            : base(
                AchievementType.ReaperPestilence, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperPestilenceDescription, 
                10,
                AchievementType.MasterReaper, 
                0, 
                5,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // Checked only after a MissionReaper match. Records from other modes are filtered out
            // by their own match mode, and five top finishes complete it while four do not.
            if (gameMode == GameModeType.MissionReaper)
            {
                return playerMatches.Count(
                    p => p.MatchTeam.Match.GameModeType == GameModeType.MissionReaper && p.TopPlayerFinish) >= 5;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Stores the uncapped count as progress, so seven top finishes give 7 even though the
            // maximum is 5.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MissionReaper && p.TopPlayerFinish);
        }
    }
}
