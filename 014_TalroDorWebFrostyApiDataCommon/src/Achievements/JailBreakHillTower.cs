/*
 * Awards a JailBreak achievement to a warden whose largest kill streak in the match is at least
 * MinimalKillStreak, so a streak of exactly 5 passes and 4 fails.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakHillTower : MatchPlayerAchievementBase
    {
        public const int MinimalKillStreak = 5;

        public JailBreakHillTower(SessionMode sessionMode)
            : base(AchievementType.JailBreakHillTower, AchievementCategoryType.JailBreak, DisplayResources.JailBreakHillTowerDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // All three conditions must hold, so a prisoner never qualifies whatever the streak.
            return GameModeType.JailBreak.Equals(gameModeType)
                   && RoleType.Warden.Equals(matchPlayer.RoleType)
                   && matchPlayer.LargestKillStreak >= MinimalKillStreak;
        }
    }
}
