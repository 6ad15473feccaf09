/*
 * Grants the team deathmatch victory achievement for any won TeamDeathmatch match. Outside Live,
 * the constructor passes the TeamCombat type, category, description and match-played type to the
 * base instead.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;


namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchVictory : MatchPlayerAchievementBase
    {
        public TeamDeathmatchVictory (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchVictory : AchievementType.TeamCombatVictory,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchVictoryDescription : DisplayResources.TeamCombatVictoryDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Only the mode and the Winner flag decide the result; kills, deaths and duration are
            // ignored.
            return gameMode == GameModeType.TeamDeathmatch ? value.Winner : false;
        }
    }
}
