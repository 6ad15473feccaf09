/*
 * Completes a challenge for any match in which the player's difficulty flag is Legendary; kills,
 * deaths and the game mode play no part.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeIDoNotFearFailure : MatchPlayerAchievementBase
    {
        public ChallengeIDoNotFearFailure(Enums.SessionMode sessionMode) : base(AchievementType.ChallengeIDoNotFearFailure,
            AchievementCategoryType.Challenges,
            DisplayResources.ChallengeIDoNotFearFailureDescription,
            10, sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // IsLegendary alone decides the result, so even a match with zero kills completes it.
            return value.DifficultyFlag.IsLegendary();
        }
    }
}
