/*
 * Completes for the player flagged TopPlayerFinish when the game mode is TeamDeathmatch; winning
 * is not needed.
 */
using PelbeNo.Common.Enums;
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchMvp : MatchPlayerAchievementBase
    {
        /// <summary>
        /// Tactical sessions use the TeamDeathmatch type, category, description and parent, and any
        /// other session mode uses the TeamCombat ones.
        /// </summary>
        public TeamDeathmatchMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchMvp : AchievementType.TeamCombatMvp, sessionMode == SessionMode.Tactical ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchMvpDescription : DisplayResources.TeamCombatMvpDescription,
            10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchRespawn : AchievementType.TeamCombatRespawn, sessionMode)
        { }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            GameModeType mode = gameMode;

            // The mode test is TeamDeathmatch for both session modes, including the TeamCombat
            // variant.
            return mode == GameModeType.TeamDeathmatch && value.TopPlayerFinish;
        }
    }
}
