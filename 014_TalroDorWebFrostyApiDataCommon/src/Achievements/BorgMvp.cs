/*
 * Completes one match record when the game mode is Fides and the record's TopPlayerFinish flag is
 * set. Win, role and kills are not checked.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgMvp: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked picks BorgMvpLong and BorgLong, and any other session mode picks the Short pair,
        /// so one class serves both modes.
        /// </summary>
        public BorgMvp(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgMvpLong : AchievementType.BorgMvpShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgMvpDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value,
            GameModeType gameMode)
        {
            return gameMode == GameModeType.Fides && value.TopPlayerFinish;
        }
    }
}
