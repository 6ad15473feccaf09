/*
 * Progress achievement over a player's match history that counts won matches whose own game mode
 * is HellsBells. It completes at 10, with progress running from 0 to 10. CheckComplete counts only
 * when the current game mode is HellsBells, while ApplyProgress counts whatever the current mode
 * is.
 */
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class HellsBellsVeteran : MatchPlayerCollectionProgressAchievement
    {
        public HellsBellsVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsVeteran : AchievementType.SchoolBellVeteran, sessionMode == SessionMode.Tactical ? AchievementCategoryType.ClassicMode : AchievementCategoryType.SchooledMode, sessionMode == SessionMode.Tactical ? DisplayResources.HellsBellsVeteranDescription : DisplayResources.SchoolBellVeteranDescription, 10,
            new AchievementType?(sessionMode == SessionMode.Tactical ? AchievementType.HellsBellsMaster : AchievementType.SchoolBellMaster), 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            if (gameMode == GameModeType.HellsBells)
            {
                // The filter reads each match's own GameModeType, so wins in other modes never
                // count, even though the current mode is HellsBells.
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.HellsBells && p.Winner) >= 10;
            }

            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Uses the same predicate as CheckComplete, so CurrentValue equals the count that the
            // completion test compares with 10.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.HellsBells && p.Winner);
        }
    }
}
