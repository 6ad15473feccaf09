/*
 * Awards a JailBreak achievement to a player who wins a JailBreak match in the warden role.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakWarden : MatchPlayerAchievementBase
    {
        public JailBreakWarden(SessionMode sessionMode)
            : base(AchievementType.JailBreakWarden, AchievementCategoryType.JailBreak, DisplayResources.JailBreakWardenDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // Mirrors JailBreakOnePhoneCall with the role switched, so a winning prisoner fails
            // here.
            return GameModeType.JailBreak.Equals(gameModeType) && RoleType.Warden.Equals(matchPlayer.RoleType) && matchPlayer.Winner;
        }
    }
}
