/*
 * Awards a JudgeDredd achievement for winning a JudgeDredd match in any role. Simple or Advanced
 * achievement and parent types are chosen by whether the session mode is SessionMode.Simple.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    using PelbeNo.Common.Enums;
    using PelbeNo.Common.Languages;

    using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

    public class JudgeDreddVictory : MatchPlayerAchievementBase
    {
        public JudgeDreddVictory(SessionMode sessionMode)
            : base(
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddVictorySimple
                    : AchievementType.JudgeDreddVictoryAdvanced,
                AchievementCategoryType.JudgeDredd,
                DisplayResources.JudgeDreddVictoryDescription,
                10,
                sessionMode == SessionMode.Simple
                    ? AchievementType.JudgeDreddPlayedSimple
                    : AchievementType.JudgeDreddPlayedAdvanced,
                sessionMode)
        {
        }
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Other modes return false before Winner is read, so a win in another mode never
            // counts here.
            if (gameMode != GameModeType.JudgeDredd)
            {
                return false;
            }

            return matchPlayer.Winner;
        }
    }
}
