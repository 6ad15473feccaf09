/*
 * Awards a reservation achievement for any reservation flagged as OnlineReservation, regardless of
 * game mode. The type is the same for both session modes.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralInternetMaster : ReservationAchievement
    {
        public GeneralInternetMaster(SessionMode sessionMode) : base(AchievementType.Singularity, AchievementCategoryType.General, DisplayResources.GeneralInternetMasterDescription, 10, null, sessionMode)
        { }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            return value.OnlineReservation;
        }
    }
}
