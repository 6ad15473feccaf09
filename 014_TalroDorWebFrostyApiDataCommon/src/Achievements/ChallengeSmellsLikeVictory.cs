/*
 * Completes for any single match the player plays at veteran difficulty. Game mode, result and
 * stats are not checked, so one veteran match is enough.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeSmellsLikeVictory : MatchPlayerAchievementBase
    {
        public ChallengeSmellsLikeVictory(SessionMode sessionMode)
            : base(AchievementType.ChallengeSmellsLikeVictory, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeSmellsLikeVictoryDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return value.DifficultyFlag.IsVeteran();
        }
    }
}
