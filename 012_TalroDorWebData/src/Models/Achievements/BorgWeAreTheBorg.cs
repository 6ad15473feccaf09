/*
 * Awards a Borg achievement for at least 5 kills at an Accuracy of at least 50, with no need to
 * win. Tactical session mode picks the Tactical type and parent.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class BorgWeAreTheBorg : MatchPlayerAchievementBase
    {
        private const double MinimumAccuracy = 50;
        private const int MinimumKills = 5;

        public BorgWeAreTheBorg(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.BorgWeAreTheBorgTactical : AchievementType.BorgWeAreTheBorg, AchievementCategoryType.Borg, DisplayResources.BorgWeAreTheBorgDescription, 10, sessionMode == SessionMode.Tactical ? AchievementType.BorgTactical : AchievementType.Borg, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer value, GameModeType gameMode)
        {
            // Both bounds are inclusive, so exactly 5 kills at exactly 50 accuracy qualifies,
            // while 5 kills at 49.9 does not.
            return gameMode == GameModeType.Borg
                && value.Kills >= MinimumKills
                && value.Accuracy >= MinimumAccuracy;
        }
    }
}
