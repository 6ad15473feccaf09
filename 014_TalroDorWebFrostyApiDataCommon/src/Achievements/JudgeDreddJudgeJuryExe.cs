/*
 * Awards a JudgeDredd achievement to a player with at least 10 kills in a JudgeDredd match, in any
 * role. The constructor chooses Simple or Advanced achievement and parent types from the session
 * mode.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddJudgeJuryExe : MatchPlayerAchievementBase
    {
        public JudgeDreddJudgeJuryExe(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddJudgeJuryExeSimple
                    : AchievementType.JudgeDreddJudgeJuryExeAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddJudgeJuryExeDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // 10 kills pass and 9 fail; the mode check runs first, so other modes never read
            // Kills.
            return gameMode == GameModeType.JudgeDredd && value.Kills >= 10;
        }
    }
}
