/*
 * Met when a record evaluated in Infected mode has TopPlayerFinish set.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SafeCrackerMvp : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SafeCrackerMvp(SessionMode sessionMode) : base(AchievementType.SafeCrackerMvp, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerMvpDescription, 10, AchievementType.SafeCrackerActivated, sessionMode)
            {
            }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel value, GameModeType gameMode)
            {
            // The mode test comes first and && short-circuits, so value is not read in other
            // modes; win or loss does not matter, only the top-finish flag.
            return gameMode == GameModeType.Infected && value.TopPlayerFinish;
            }
        }
    }
