/*
 * Tracks MissionReaper wins over a player's history toward a target of 10, worth 10 points under
 * MasterReaper. ApplyProgress and CheckComplete use the same filter on each record's match mode
 * and Winner flag.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class ReaperVeteran : MatchPlayerCollectionProgressAchievement
    {
        public ReaperVeteran(SessionMode sessionMode)
            : base(
                AchievementType.ReaperVeteran, 
                AchievementCategoryType.Reaper, 
                DisplayResources.ReaperVeteranDescription, 
                10,
                AchievementType.MasterReaper, 
                0, 
                10,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // A completion check after any other mode returns false, even with ten or more reaper
            // wins on record.
            if (gameMode == GameModeType.MissionReaper)
            {
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MissionReaper && p.Winner) >= 10;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Progress is the raw count of won MissionReaper records, not limited to MaxValue.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MissionReaper && p.Winner);
        }
    }
}
