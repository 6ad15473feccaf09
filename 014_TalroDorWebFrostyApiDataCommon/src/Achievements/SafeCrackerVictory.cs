/*
 * Met by a single winning record evaluated in Infected mode.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SafeCrackerVictory : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SafeCrackerVictory(SessionMode sessionMode) : base(AchievementType.SafeCrackerVictory, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerVictoryDescription, 10, AchievementType.SafeCrackerActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            // && short-circuits, so value.Winner is read only when gameMode is Infected; any other
            // mode returns false whatever the record holds.
            return gameMode == GameModeType.Infected && value.Winner;
            }
        }
    }
