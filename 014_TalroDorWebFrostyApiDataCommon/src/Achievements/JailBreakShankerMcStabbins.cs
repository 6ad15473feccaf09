/*
 * Awards a JailBreak achievement to a prisoner who finishes a JailBreak match with zero kills;
 * winning is not required.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JailBreakShankerMcStabbins : MatchPlayerAchievementBase
    {
        public JailBreakShankerMcStabbins(SessionMode sessionMode)
            : base(AchievementType.JailBreakShankerMcStabbins, AchievementCategoryType.JailBreak, DisplayResources.JailBreakShankerMcStabbinsDescription, 10, AchievementType.JailBreakPlayed, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameModeType)
        {
            // Kills.Equals(0) is an exact match, so a single kill fails, and wardens never qualify
            // whatever their kill count.
            return GameModeType.JailBreak.Equals(gameModeType) && RoleType.Prisoner.Equals(matchPlayer.RoleType) && matchPlayer.Kills.Equals(0);
        }
    }
}
