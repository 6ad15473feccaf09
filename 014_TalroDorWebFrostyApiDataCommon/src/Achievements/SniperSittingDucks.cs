/*
 * Met when a record evaluated in Sniper mode shows a largest kill streak of at least ten.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperSittingDucks : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SniperSittingDucks(SessionMode sessionMode) : base(AchievementType.SniperSittingDucks, AchievementCategoryType.Sniper, DisplayResources.SniperSittingDucksDescription, 10, AchievementType.SniperActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            if (gameMode != GameModeType.Sniper)
                return false;

            // Only the longest single streak counts, not total kills, and win or loss is ignored:
            // a streak of 10 passes, and 9 fails.
            return value.LargestKillStreak >= 10;
            }
        }
    }
