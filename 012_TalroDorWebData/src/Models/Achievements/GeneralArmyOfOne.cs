/*
 * Awards a reservation achievement to a player who booked without a group, meaning a non-null
 * reservation whose GroupName is null or empty. The type is chosen by session mode.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralArmyOfOne : ReservationAchievement
    {
        public GeneralArmyOfOne(SessionMode sessionMode) : base(sessionMode == SessionMode.Tactical ? AchievementType.ArmyOfOne : AchievementType.PulseArmyOfOne, AchievementCategoryType.General, DisplayResources.GeneralArmyOfOneDescription, 10, null, sessionMode)
        { }

        public override bool CheckComplete(ReservationAchievementTransportModel reservation, GameModeType gameMode)
        {
            // A null reservation returns false instead of throwing.
            return reservation != null && string.IsNullOrEmpty(reservation.GroupName);
        }
    }
}
