/*
 * Completes a reservation achievement when the reservation carries a group name.
 */
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralSafetyInNumbers : ReservationAchievement
    {
        public GeneralSafetyInNumbers(SessionMode sessionMode)
            : base(sessionMode == SessionMode.Tag ? AchievementType.GeneralTagSafetyInNumbers : AchievementType.GeneralSafetyInNumbers,
                AchievementCategoryType.General, DisplayResources.GeneralSafetyInNumbersDescription,
                10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // Null and empty names fail, but a name made only of spaces still passes, since
            // IsNullOrEmpty does not trim.
            return !string.IsNullOrEmpty(reservation.GroupName);
        }
    }
}
