/*
 * Awards a JudgeDredd achievement when the player's TopPlayerFinish flag is set in a JudgeDredd
 * match. SessionMode.Simple selects the Simple achievement and parent types; any other session
 * mode selects the Advanced ones.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddMvp : MatchPlayerAchievementBase
    {
        public JudgeDreddMvp(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddMvpSimple
                    : AchievementType.JudgeDreddMvpAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddMvpDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            // Role and win are not checked, so a top finisher on the losing side still qualifies.
            return gameMode == GameModeType.JudgeDredd && value.TopPlayerFinish;
        }
    }
}
