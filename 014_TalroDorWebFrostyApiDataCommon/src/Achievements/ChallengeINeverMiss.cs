/*
 * Completes for one veteran-difficulty match in which the player reached an accuracy of 100 or
 * more with at least ten kills, in any game mode except KTS.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ChallengeINeverMiss : MatchPlayerAchievementBase
    {
        public ChallengeINeverMiss(SessionMode sessionMode)
            : base(AchievementType.ChallengeINeverMiss, AchievementCategoryType.Challenges, PelbeNo.Common.Languages.DisplayResources.ChallengeINeverMissDescription, 20, null, sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // All four conditions must hold, so 100 accuracy with nine kills fails.
            return matchPlayer.Accuracy >= 100
                   && matchPlayer.DifficultyFlag.IsVeteran()
                   && matchPlayer.Kills >= 10
                   && gameMode != GameModeType.KTS;
        }
    }
}
