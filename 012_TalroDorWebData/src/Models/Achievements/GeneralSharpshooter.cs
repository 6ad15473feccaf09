/*
 * Match achievement, worth 20, completed when a player hits with every shot fired and also makes
 * at least five kills in the match. The General type is used in every session mode.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.Enums;

namespace TalroDor.Web.Data.Models.Achievements
{
    // ReSharper disable once UnusedMember.Global
    public class GeneralSharpshooter : MatchPlayerAchievementBase
    {
        public GeneralSharpshooter(SessionMode sessionMode) : base(AchievementType.GeneralSharpshooter, AchievementCategoryType.Chasing, DisplayResources.GeneralSharpshooterDescription, 20,
            new AchievementType?(), sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayer matchPlayer, GameModeType gameMode)
        {
            // Zero shots fired gives an accuracy of 0 instead of a division by zero, so that
            // player cannot qualify. The cast to double keeps the fraction, so 9 hits from 10
            // shots gives 0.9 and fails.
            var shootingAccuracy = (matchPlayer.ShotsFired == 0) ? 0 : (double)matchPlayer.ShotsHit / matchPlayer.ShotsFired;

            return shootingAccuracy >= 1 && matchPlayer.Kills >= 5;
        }
    }
}
