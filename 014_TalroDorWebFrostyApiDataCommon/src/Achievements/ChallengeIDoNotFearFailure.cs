/*
 * Completes for any single match the player plays at legendary difficulty. Game mode and match
 * stats are ignored, so one legendary match is enough.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeIDoNotFearFailure : MatchPlayerAchievementBase
    {
        public ChallengeIDoNotFearFailure(SessionMode sessionMode)
            : base(AchievementType.ChallengeIDoNotFearFailure, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeIDoNotFearFailureDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return value.DifficultyFlag.IsLegendary();
        }
    }
}
