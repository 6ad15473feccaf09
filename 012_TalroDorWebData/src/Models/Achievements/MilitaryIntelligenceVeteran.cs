/*
 * Counts a player's MissionIntelligenceMission1 wins across their history toward a target of 10,
 * worth 10 points. Tactical sessions use the MiVeteran type under MasterMi, and other modes use
 * MihVeteran under MasterMih, each with its matching category and description.
 */
namespace TalroDor.Web.Data.Models.Achievements
{
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Web.Data.Enums;

    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    public class MilitaryIntelligenceVeteran : MatchPlayerCollectionProgressAchievement
    {
        public MilitaryIntelligenceVeteran(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Tactical ? AchievementType.MiVeteran : AchievementType.MihVeteran, 
                sessionMode == SessionMode.Tactical
                    ? AchievementCategoryType.MilitaryIntelligenceEliminator
                    : AchievementCategoryType.Bookworm,
                sessionMode == SessionMode.Tactical ? DisplayResources.MilitaryIntelVeteranDescription : DisplayResources.MissingHomeworkVeteranDescription,
                10,
                sessionMode == SessionMode.Tactical ? AchievementType.MasterMi : AchievementType.MasterMih, 
                0, 
                10, 
                sessionMode)
        {
        }
        /// <summary>
        /// Completion is considered only after a MissionIntelligenceMission1 match, and each record
        /// is then checked by its own match mode, so wins in other modes are excluded. Ten
        /// qualifying wins complete it; nine do not.
        /// </summary>
        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.MissionIntelligenceMission1)
            {
                return playerMatches.Count(
                    p => p.MatchTeam.Match.GameModeType == GameModeType.MissionIntelligenceMission1 && p.Winner) >= 10;
            }

            return false;
        }
        
        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // CurrentValue takes the same count uncapped, so thirteen wins give 13.
            CurrentValue = playerMatches.Count(
                    p => p.MatchTeam.Match.GameModeType == GameModeType.MissionIntelligenceMission1 && p.Winner);
        }
    }
}
