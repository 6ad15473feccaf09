/*
 * Completes for any won match record when the game mode is Fides; role and statistics are not
 * checked.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgVictory: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked gives BorgVictoryLong and BorgLong; any other session mode gives the Short pair.
        /// </summary>
        public BorgVictory(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgVictoryLong : AchievementType.BorgVictoryShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgVictoryDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel matchPlayer, GameModeType gameMode)
        {
            if (gameMode != GameModeType.Fides)
                return false;

            // This is reached only after the Fides check, so a win in another mode returns false.
            return matchPlayer.Winner;
        }
    }
}
