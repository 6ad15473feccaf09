/*
 * Awards a JailBreak achievement for winning a JailBreak match in either role.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakVictory : MatchPlayerAchievementBase
    {
        public JailBreakVictory(SessionMode sessionMode)
            : base(AchievementType.JailBreakVictory, AchievementCategoryType.JailBreak, DisplayResources.JailBreakVictoryDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // Unlike JailBreakWarden and JailBreakOnePhoneCall, no role is checked here, so any
            // winner qualifies.
            return GameModeType.JailBreak.Equals(gameModeType) && matchPlayer.Winner;
        }
    }
}
