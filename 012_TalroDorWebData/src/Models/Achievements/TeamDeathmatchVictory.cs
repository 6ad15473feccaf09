/*
 * Completes for any winner when the game mode is TeamDeathmatch. The Tactical session mode selects
 * TeamDeathmatch identifiers, and every other mode selects TeamCombat ones.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchVictory : MatchPlayerAchievementBase
    {
        public TeamDeathmatchVictory(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchVictory : AchievementType.TeamCombatVictory, sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchVictoryDescription : DisplayResources.TeamCombatVictoryDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchRespawn : AchievementType.TeamCombatRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Short-circuits on the mode, so value is not read outside TeamDeathmatch; the
            // TeamCombat variant uses the same mode test.
            return gameMode == GameModeType.TeamDeathmatch && value.Winner;
        }
    }
}
