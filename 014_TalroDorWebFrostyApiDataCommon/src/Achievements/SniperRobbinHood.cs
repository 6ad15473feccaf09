/*
 * Met when a record evaluated in Sniper mode has a SniperRating of 500 or more, whether or not the
 * match was won.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperRobbinHood : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SniperRobbinHood(SessionMode sessionMode) : base(AchievementType.SniperRobbinHood, AchievementCategoryType.Sniper, DisplayResources.SniperRobbinHoodDescription, 10, AchievementType.SniperActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Sniper)
                return false;

            // No win is required, so a losing record with a rating of 500 passes, while 499 fails.
            return value.SniperRating >= 500;
            }
        }
    }
