/*
 * Met by a record, evaluated in Infected mode, that is a win with zero kills.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

// ReSharper disable once CheckNamespace
namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
    {
    public class SafeCrackerPacifist : MatchPlayerAchievementBase
        {
        #region Constructors ...

        public SafeCrackerPacifist(SessionMode sessionMode) : base(AchievementType.SafeCrackerPacifist, AchievementCategoryType.SafeCracker, DisplayResources.SafeCrackerPacifistDescription, 10, AchievementType.SafeCrackerActivated, sessionMode)
        {
        }
        #endregion

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Infected)
            {
                return false;
            }
                      
            // Both conditions must hold: a win with one kill fails, and so does a zero-kill loss;
            // Kills is read only once Winner is true.
            return matchPlayer.Winner && matchPlayer.Kills == 0;
        }
    }
}
