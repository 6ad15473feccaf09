/*
 * Awards a JailBreak achievement to a prisoner on the winning side who finishes the JailBreak
 * match without dying.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakTopBunk : MatchPlayerAchievementBase
    {
        public JailBreakTopBunk(SessionMode sessionMode)
            : base(AchievementType.JailBreakTopBunk, AchievementCategoryType.JailBreak, DisplayResources.JailBreakTopBunkDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // Deaths.Equals(0) is exact, so a prisoner win with one death fails, as does a loss
            // without deaths.
            return GameModeType.JailBreak.Equals(gameModeType) && RoleType.Prisoner.Equals(matchPlayer.RoleType) && matchPlayer.Winner && matchPlayer.Deaths.Equals(0);
        }
    }
}
