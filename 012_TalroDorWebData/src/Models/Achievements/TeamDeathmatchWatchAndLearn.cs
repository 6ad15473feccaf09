/*
 * Match-level achievement granted for a kill-to-death ratio of at least 4 in
 * TeamDeathmatchScoreTo70; Tactical sessions use the team-deathmatch type, Intermediate category
 * and parent, other modes the team-combat ones with Beginner.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class TeamDeathmatchWatchAndLearn : MatchPlayerAchievementBase
    {
        public TeamDeathmatchWatchAndLearn(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchWatchAndLearn : AchievementType.TeamCombatWatchAndLearn, sessionMode == SessionMode.Tactical ? AchievementCategoryType.Intermediate : AchievementCategoryType.Beginner, sessionMode == SessionMode.Tactical ? DisplayResources.TeamDeathmatchWatchAndLearnDescription : DisplayResources.TeamCombatWatchAndLearnDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.TeamDeathmatchGetOnTheField : AchievementType.TeamCombatGetOnTheField, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.TeamDeathmatchScoreTo70)
            {
                return false;
            }

            // Integer division truncates: 9 kills over 2 deaths gives 4 and passes, 7 over 2 gives
            // 3 and fails. With zero deaths the kill count stands in, avoiding division by zero,
            // so 4 kills and no deaths passes.
            var kdr = matchPlayer.Deaths == 0 ? matchPlayer.Kills : matchPlayer.Kills / matchPlayer.Deaths;

            return kdr >= 4;
        }
    }
}
