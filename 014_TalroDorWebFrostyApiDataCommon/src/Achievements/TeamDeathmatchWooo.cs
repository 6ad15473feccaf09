/*
 * Grants the team deathmatch Wooo achievement for a kill streak of at least 10 in a TeamDeathmatch
 * match. Outside Live, the TeamCombat identifiers are passed to the base.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchWooo : MatchPlayerAchievementBase
    {
        public TeamDeathmatchWooo (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchWooo : AchievementType.TeamCombatWooo,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchWoooDescription : DisplayResources.TeamCombatWoooDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // LargestKillStreak decides this alone. A streak of 10 qualifies even in a loss, 9
            // does not, and total kills are not considered.
            return gameMode == GameModeType.TeamDeathmatch ? matchPlayer.LargestKillStreak >= 10 : false;
        }
    }
}
