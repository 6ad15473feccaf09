/*
 * Met by a single winning record when the evaluated mode is Sniper.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SniperVictory : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SniperVictory(SessionMode sessionMode) : base(AchievementType.SniperVictory, AchievementCategoryType.Sniper, DisplayResources.SniperVictoryDescription, 10, AchievementType.SniperActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
            {
            // The mode guard runs first, so a win in any other mode returns false.
            if (gameMode != GameModeType.Sniper)
                return false;

            // The result is the record's Winner flag as is.
            return matchPlayer.Winner;
            }
        }
    }
