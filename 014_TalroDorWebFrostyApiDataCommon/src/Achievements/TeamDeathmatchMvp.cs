/*
 * Grants the team deathmatch MVP achievement when the player finishes top in a TeamDeathmatch
 * match. Outside Live, the constructor uses the TeamCombat type, category, description and
 * match-played type instead.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchMvp : MatchPlayerAchievementBase
    {
        public TeamDeathmatchMvp (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMvp : AchievementType.TeamCombatMvp,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchMvpDescription : DisplayResources.TeamCombatMvpDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // TopPlayerFinish is returned as given and the team result is not checked. The mode
            // test is TeamDeathmatch in every session mode.
            return gameMode == GameModeType.TeamDeathmatch ? value.TopPlayerFinish : false;
        }
    }
}
