/*
 * Completes for a match player who hit with every shot fired and scored at least five kills.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSharpshooter : MatchPlayerAchievementBase
    {
        public GeneralSharpshooter(SessionMode sessionMode)
            : base(AchievementType.GeneralSharpshooter,
                AchievementCategoryType.GeneralAndFoundational,
                DisplayResources.GeneralSharpshooterDescription,
                20,
                default(AchievementType?),
                sessionMode)
        { }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            // Zero shots fired yields an accuracy of 0 instead of a division by zero, so a player
            // who never fired fails. Example: 12 hits from 12 shots gives 1.0 and passes; 11 from
            // 12 gives about 0.92 and fails.
            double accuracy = matchPlayer.ShotsFired == 0 ? 0 : (double)matchPlayer.ShotsHit / matchPlayer.ShotsFired;
            return accuracy >= 1.0
                && matchPlayer.Kills >= 5;
        }
    }
}
