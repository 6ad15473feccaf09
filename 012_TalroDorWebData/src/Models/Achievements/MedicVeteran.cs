/*
 * Tracks MissionMedic wins across a player's match history toward a target of 10, worth 10 points
 * under MasterMedic. ApplyProgress records the running count, and CheckComplete tests the same
 * count against the target.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MedicVeteran : MatchPlayerCollectionProgressAchievement
    {
        public MedicVeteran(SessionMode sessionMode)
            : base(
                AchievementType.MedicVeteran, 
                AchievementCategoryType.MissionMedic, 
                DisplayResources.MedicsVeteranDescription, 
                10,
                AchievementType.MasterMedic, 
                0, 
                10,
                sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // Completion is only evaluated when the current match is MissionMedic. The history is
            // still filtered by each record's own match mode, so wins in other modes never count.
            if (gameMode == GameModeType.MissionMedic)
            {
                return playerMatches.Count(
                    p => p.MatchTeam.Match.GameModeType == GameModeType.MissionMedic && p.Winner) >= 10;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Stores the raw win count without limiting it to the 0–10 range, so twelve wins give
            // 12.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.MissionMedic && p.Winner);
        }
    }
}
