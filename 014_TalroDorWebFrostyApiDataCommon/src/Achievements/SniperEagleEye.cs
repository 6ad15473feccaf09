/*
 * Met by a winning Sniper record with at least 20 kills.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperEagleEye : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SniperEagleEye(SessionMode sessionMode) : base(AchievementType.SniperEagleEye, AchievementCategoryType.Sniper, DisplayResources.SniperEagleEyeDescription, 10, AchievementType.SniperActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Sniper)
                return false;

            // Losses are rejected before kills are looked at, so a loss with 30 kills still
            // returns false.
            if (!value.Winner)
                {
                return false;
                }

            // Inclusive: 20 kills passes, 19 fails.
            return value.Kills >= 20;            
            }
        }
    }
