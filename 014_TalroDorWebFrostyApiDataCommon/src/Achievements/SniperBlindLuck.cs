/*
 * Met by a winning Sniper record whose SniperRating is 50 or less.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class SniperBlindLuck : MatchPlayerAchievementBase
    {
        #region Constructors ...

        public SniperBlindLuck(SessionMode sessionMode) : base(AchievementType.SniperBlindLuck, AchievementCategoryType.Sniper, DisplayResources.SniperBlindLuckDescription, 10, AchievementType.SniperActivated, sessionMode)
        {
        }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Sniper)
                return false;

            // The bound is inclusive: a rating of 50 with a win passes, and 51 fails; a low rating
            // on a loss also fails.
            return value.SniperRating <= 50 && value.Winner;
        }
    }
}
