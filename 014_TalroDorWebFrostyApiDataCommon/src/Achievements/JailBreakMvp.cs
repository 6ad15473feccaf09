/*
 * Awards a JailBreak achievement when the player's TopPlayerFinish flag is set in a JailBreak
 * match, regardless of role or winning side.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakMvp : MatchPlayerAchievementBase
    {
        public JailBreakMvp(SessionMode sessionMode)
            : base(AchievementType.JailBreakMvp, AchievementCategoryType.JailBreak, DisplayResources.JailBreakMvpDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // The game mode is tested before the flag, so a top finish in any other mode returns
            // false.
            return GameModeType.JailBreak.Equals(gameModeType) && matchPlayer.TopPlayerFinish;
        }
    }
}
