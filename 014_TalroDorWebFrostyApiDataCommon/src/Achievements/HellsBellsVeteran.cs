/*
 * Tracks a bell-mode veteran achievement by counting the player's won matches whose own game mode
 * is SchoolBell. ApplyProgress stores that count in CurrentValue on every call. CheckComplete also
 * requires the current game mode to be SchoolBell and the count to reach 10. As with the other
 * bell achievements, Production selects the HellsBells type and description, and other modes
 * select the SchoolBell ones under the Frosty category.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class HellsBellsVeteran : MatchPlayerCollectionProgressAchievement
    {
        public HellsBellsVeteran(SessionMode sessionMode) :
            base(
                sessionMode == SessionMode.Production
                    ? AchievementType.HellsBellsVeteran
                    : AchievementType.SchoolBellVeteran,
                sessionMode == SessionMode.Production
                    ? AchievementCategoryType.SchoolBell
                    : AchievementCategoryType.Frosty,
                sessionMode == SessionMode.Production
                    ? DisplayResources.HellsBellsVeteranDescription
                    : DisplayResources.SchoolBellVeteranDescription,
                10,
                sessionMode == SessionMode.Production
                    ? AchievementType.HellsBellsMaster
                    : AchievementType.SchoolBellMaster, 
                0,
                10, 
                sessionMode)
        { }

        /// <summary>
        /// Check Complete
        /// </summary>
        /// <param name="playerMatches">Matches to check against</param>
        /// <param name="gameMode">Game Mode to check</param>
        /// <returns>True - Complete / False - Not Complete</returns>
        public override bool CheckComplete(IEnumerable<MatchPlayerTransportModel> playerMatches, GameModeType gameMode)
        {
            // Each match's own GameModeType is tested, so wins from other modes in playerMatches
            // never count. With 9 bell wins this returns false; with 10 it returns true.
            return gameMode == GameModeType.SchoolBell
                   && playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SchoolBell
                                               && p.Winner) >= 10;
        }

        /// <summary>
        /// Apply Progress
        /// </summary>
        /// <param name="playerMatches">Matches to check progress against</param>
        public override void ApplyProgress(IEnumerable<MatchPlayerTransportModel> playerMatches)
        {
            // This is not gated by the current game mode, so progress is refreshed on every call.
            // For example, 7 bell wins among 12 matches gives 7.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.SchoolBell
                                                    && p.Winner);
        }
    }
}
