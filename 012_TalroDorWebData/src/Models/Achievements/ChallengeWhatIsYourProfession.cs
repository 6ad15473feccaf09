/*
 * Completes a StandardScore challenge for any match record whose difficulty flag is elite. Only
 * IsElite is consulted, so the game mode, role and result do not affect the outcome.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class ChallengeWhatIsYourProfession : MatchPlayerAchievementBase
    {
        public ChallengeWhatIsYourProfession(SessionMode sessionMode)
            : base(AchievementType.ChallengeWhatIsYourProfession,
                   AchievementCategoryType.Challenges,
                   DisplayResources.ChallengeWhatIsYourProfessionDescription,
                   StandardScore,
                   sessionMode: sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            return value.DifficultyFlag.IsElite();
        }
    }
}
