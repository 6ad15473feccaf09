/*
 * Grants a Reapers-mode achievement for winning a single match, judged on one match record rather
 * than on a history.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class ReaperVictory : MatchPlayerAchievementBase
    {
        public ReaperVictory(SessionMode sessionMode)
            : base(AchievementType.ReaperVictory,
                AchievementCategoryType.MatchModeReapers,
                DisplayResources.ReaperVictoryDescription,
                10,
                AchievementType.ReaperPlague,
                sessionMode)
        {
        }

        /// <summary>
        /// Returns false in any other mode even when matchPlayer.Winner is true; in Reapers mode
        /// the result is exactly the Winner flag.
        /// </summary>
        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            bool isReapers = gameMode == GameModeType.Reapers;
            return isReapers ? matchPlayer.Winner : false;            
        }
    }
}
