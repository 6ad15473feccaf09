/*
 * Met by a winning Sniper record with full accuracy and at least ten kills; it passes 20 rather
 * than 10 to its base constructor.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SniperOneShotOneKill : MatchPlayerAchievementBase
    {
        #region Constructors ...

        public SniperOneShotOneKill(SessionMode sessionMode) : base(AchievementType.SniperOneShotOneKill, AchievementCategoryType.Sniper, DisplayResources.SniperOneShotOneKillDescription, 20, AchievementType.SniperActivated, sessionMode)
        {
        }
        #endregion

        /// <summary>
        /// Accuracy must reach 100.0; a value such as 99.99 fails the &gt;= test.
        /// </summary>
        private const double MinimumAccuracy = 100.0;

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Sniper)
                return false;

            // All three conditions must hold; for example, 100 accuracy and 12 kills on a loss
            // still give false.
            return value.Accuracy >= MinimumAccuracy && value.Kills >= 10 && value.Winner;
        }
    }
}
