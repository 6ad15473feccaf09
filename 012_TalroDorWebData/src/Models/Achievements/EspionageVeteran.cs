/*
 * Tracks progress toward ten Espionage victories across a player's whole match history. The
 * achievement and Veteran types are chosen by session mode, and any mode other than Tactical gets
 * the Pulse types.
 */
using TalroDor.Web.Data.Enums;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class EspionageVeteran : MatchPlayerCollectionProgressAchievement
    {
        public EspionageVeteran(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.Espionage10Victories : AchievementType.PulseEspionage10Victories, AchievementCategoryType.GameModeMission, DisplayResources.EspionageVeteranDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.EspionageVeteran : AchievementType.PulseEspionageVeteran, 0, 10, sessionMode)
        {
        }

        public override bool CheckComplete(IEnumerable<MatchPlayer> playerMatches, GameModeType gameMode)
        {
            // Completion is only tested while the current game mode is Espionage, but the count
            // covers every Espionage win in the history. With 9 wins this returns false, and the
            // 10th win makes it true.
            if (gameMode == GameModeType.Espionage)
                return playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Espionage && p.Winner) >= 10;
            return false;
        }

        public override void ApplyProgress(IEnumerable<MatchPlayer> playerMatches)
        {
            // Progress uses the same count as CheckComplete in any game mode and is stored as is,
            // so 12 wins sets CurrentValue to 12.
            CurrentValue = playerMatches.Count(p => p.MatchTeam.Match.GameModeType == GameModeType.Espionage && p.Winner);
        }
    }
}
