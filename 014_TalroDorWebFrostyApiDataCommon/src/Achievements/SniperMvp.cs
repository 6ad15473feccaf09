/*
 * Met when a record evaluated in Sniper mode has TopPlayerFinish set.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperMvp : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SniperMvp(SessionMode sessionMode) : base(AchievementType.SniperMvp, AchievementCategoryType.Sniper, DisplayResources.SniperMvpDescription, 10, AchievementType.SniperActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Sniper)
                return false;

            // No Winner test is made, so the top-finish flag alone decides the result in Sniper
            // mode.
            return value.TopPlayerFinish;
            }
        }
    }
