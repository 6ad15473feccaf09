/*
 * Checks one match record in the Fides game mode against a kill count and an accuracy floor,
 * whatever the role or result.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgWeAreTheBorg: MatchPlayerAchievementBase
    {
        /// <summary>
        /// It is compared with Accuracy using &gt;=, so exactly 50.0 passes.
        /// </summary>
        private const double MinimumAccuracy = 50.0;
        private const int MinimumKills = 5;
        /// <summary>
        /// Ranked gives BorgWeAreTheBorgLong and BorgLong; other modes give the Short pair.
        /// </summary>
        public BorgWeAreTheBorg(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgWeAreTheBorgLong : AchievementType.BorgWeAreTheBorgShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgWeAreTheBorgDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.Fides)
                return false;

            // Both thresholds must be met: 6 kills at 49.9 accuracy fails, and 5 kills at 50.0
            // passes.
            return value.Kills >= MinimumKills && value.Accuracy >= MinimumAccuracy;
        }
    }
}
