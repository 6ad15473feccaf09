/*
 * Completes one match record in the Fides game mode when the player was in the Support role and
 * won; kills and accuracy play no part.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class BorgTheCollective: MatchPlayerAchievementBase
    {
        /// <summary>
        /// Ranked picks BorgTheCollectiveLong and BorgLong; other session modes pick the Short
        /// pair.
        /// </summary>
        public BorgTheCollective(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Ranked ? AchievementType.BorgTheCollectiveLong : AchievementType.BorgTheCollectiveShort, 
                  AchievementCategoryType.Borg,
                  DisplayResources.BorgTheCollectiveDescription, 
                  10,
                  sessionMode == SessionMode.Ranked ? AchievementType.BorgLong : AchievementType.BorgShort, 
                  sessionMode)
        {
        }

        public override bool CheckComplete(MatchPlayerTransportModel value,
            GameModeType gameMode)
        {
            if (gameMode != GameModeType.Fides)
                return false;

            // An Assault win or a Support loss returns false.
            return value.RoleType == RoleType.Support && value.Winner;
        }
    }
}
