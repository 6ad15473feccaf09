/*
 * Awards a JailBreak achievement to a player who wins a JailBreak match in the prisoner role;
 * wardens who win never qualify here.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakOnePhoneCall : MatchPlayerAchievementBase
    {
        public JailBreakOnePhoneCall(SessionMode sessionMode)
            : base(AchievementType.JailBreakOnePhoneCall, AchievementCategoryType.JailBreak, DisplayResources.JailBreakOnePhoneCallDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // The same win as a warden is covered by JailBreakWarden, which checks RoleType.Warden
            // instead.
            return GameModeType.JailBreak.Equals(gameModeType) && RoleType.Prisoner.Equals(matchPlayer.RoleType) && matchPlayer.Winner;
        }
    }
}
