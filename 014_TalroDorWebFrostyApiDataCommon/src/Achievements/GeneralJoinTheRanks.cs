/*
 * Grants an achievement for any reservation, with the session mode choosing the Solo or Tag type.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralJoinTheRanks : ReservationAchievement
    {
        public GeneralJoinTheRanks(SessionMode sessionMode) : base(sessionMode == SessionMode.Solo ? AchievementType.GeneralJoinTheRanks : AchievementType.GeneralJoinTheRanksTag, AchievementCategoryType.General, DisplayResources.GeneralJoinTheRanksDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // Any non-null reservation completes it, whatever its content or game mode, while null
            // yields false.
            return reservation != null;
        }
    }
}
