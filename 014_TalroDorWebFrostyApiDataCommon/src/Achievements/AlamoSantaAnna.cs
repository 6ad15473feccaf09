/*
 * Awards a standard-tier Alamo child achievement for an arcade match played in the challenger role
 * with a largest kill streak of at least five; winning is not required.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class AlamoSantaAnna : MatchPlayerAchievementBase
    {
        private const int MinimumKillStreak = 5;

        public AlamoSantaAnna(SessionMode sessionMode) : base(AchievementType.AlamoSantaAnna, AchievementCategoryType.SinglePlayer, DisplayResources.AlamoSantaAnnaDescription, StandardScore, AchievementType.Alamo, sessionMode) { }
        /// <summary>
        /// The negated less-than equals "at least", so a streak of exactly 5 passes.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode) => gameMode == GameModeType.FrostyArcade && value.RoleType == RoleType.ChallengerPlayer && !(value.LargestKillStreak < MinimumKillStreak);
    }
}
