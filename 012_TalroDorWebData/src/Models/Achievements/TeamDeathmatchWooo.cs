/*
 * Completes for a TeamDeathmatch player whose largest kill streak reached ten, whether or not the
 * team won.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchWooo : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical sessions use the TeamDeathmatch type, category, description and parent, and
        /// others use the TeamCombat ones.
        /// </summary>
        public TeamDeathmatchWooo(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchWooo : AchievementType.TeamCombatWooo, sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchWoooDescription : DisplayResources.TeamCombatWoooDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchRespawn : AchievementType.TeamCombatRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // The bound is inclusive, so a streak of exactly 10 qualifies and 9 does not.
            return mode == GameModeType.TeamDeathmatch && matchPlayer.LargestKillStreak >= 10;
        }
    }
}
