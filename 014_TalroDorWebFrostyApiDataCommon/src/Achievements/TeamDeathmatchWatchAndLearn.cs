/*
 * Grants the watch-and-learn achievement in a TeamDeathmatch match when the player's
 * kills-to-deaths ratio is at least 4, whether or not the team won.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

using TalroDor.Web.FrostyApi.Data.Common.TransferModels;


namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class TeamDeathmatchWatchAndLearn : MatchPlayerAchievementBase
    {
        public TeamDeathmatchWatchAndLearn (SessionMode sessionMode)
            : base   (
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchWatchAndLearn : AchievementType.TeamCombatWatchAndLearn,
                        sessionMode == SessionMode.Live ? AchievementCategoryType.TeamDeathmatch : AchievementCategoryType.TeamCombat,
                        sessionMode == SessionMode.Live ? DisplayResources.TeamDeathmatchWatchAndLearnDescription : DisplayResources.TeamCombatWatchAndLearnDescription,
                        10,
                        sessionMode == SessionMode.Live ? AchievementType.TeamDeathmatchMatchPlayed : AchievementType.TeamCombatMatchPlayed,
                        sessionMode
                    )
        {
        }

        public override bool CheckComplete (MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.TeamDeathmatch)
                return false;

            // With no deaths, the kill count is used as the ratio, which avoids dividing by zero,
            // so 4 kills and 0 deaths qualifies. If both counts are integers the quotient
            // truncates, so 9 kills over 2 deaths gives 4 and qualifies.
            var kdr = matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths;
            return kdr >= 4;
        }
    }
}
