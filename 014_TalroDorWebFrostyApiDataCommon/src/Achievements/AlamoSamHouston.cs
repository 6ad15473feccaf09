/*
 * Awards a standard-tier Alamo child achievement for an arcade match played in the solo role with
 * a largest kill streak of at least ten; winning is not required.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoSamHouston : MatchPlayerAchievementBase
    {
        private const int MinimumKillStreak = 10;

        public AlamoSamHouston(SessionMode sessionMode) : base(AchievementType.AlamoSamHouston, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoSamHoustonDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        /// <summary>
        /// The negated less-than equals "at least": a streak of exactly 10 passes, 9 fails.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && value.RoleType == RoleType.Solo && !(value.LargestKillStreak < MinimumKillStreak);
    }
}
