/*
 * Tracks progress toward a thousand kills as elite in a global ranking. ApplyProgress copies
 * KillsAsElite into CurrentValue, and CheckComplete passes at MaxKills or more, which is worth
 * HardScore.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeEliteKillClub : GlobalPlayerRankingProgressAchievement
    {
        private const int MaxKills = 1000;

        public ChallengeEliteKillClub(SessionMode sessionMode)
            : base(AchievementType.ChallengeEliteKillClub,
                   AchievementCategoryType.Challenges,
                   DisplayResources.ChallengeEliteKillClubDescription,
                   HardScore,
                   sessionMode: sessionMode,
                   maxValue: MaxKills)
        {
        }

        public override bool CheckComplete(GlobalPlayerRanking value, GameModeType gameMode)
        {
            // The gameMode argument is not used, so the result depends only on the ranking's
            // total: 999 fails and 1000 passes.
            return value.KillsAsElite >= MaxKills;
        }

        public override void ApplyProgress(GlobalPlayerRanking currentValue)
        {
            CurrentValue = currentValue.KillsAsElite;
        }
    }
}
