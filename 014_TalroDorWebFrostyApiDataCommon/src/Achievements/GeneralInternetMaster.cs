/*
 * Grants an achievement for a reservation made online, taken straight from the reservation's
 * OnlineReservation flag.
 */
using TalroDor.Web.FrostyApi.Data.Common.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.FrostyApi.Data.Common.Achievements
{
    public class GeneralInternetMaster : ReservationAchievement
    {
        public GeneralInternetMaster(SessionMode sessionMode) : base(AchievementType.GeneralInternetMaster, AchievementCategoryType.General, DisplayResources.GeneralInternetMasterDescription, 10, null, sessionMode)
        {
        }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // gameMode plays no part, so only the flag decides.
            return value.OnlineReservation;
        }
    }
}
