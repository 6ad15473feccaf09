/*
 * Completes for any single match the player plays at elite difficulty. Game mode, result and stats
 * are not checked, so one elite match is enough.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeWhatIsYourProfession : MatchPlayerAchievementBase
    {
        public ChallengeWhatIsYourProfession(SessionMode sessionMode)
            : base(AchievementType.ChallengeWhatIsYourProfession, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeWhatIsYourProfessionDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            return value.DifficultyFlag.IsElite();
        }
    }
}
