/*
 * Awards a reservation achievement when this player owns the transaction and ReservationQuantity
 * is at least 10. The type is the same for both session modes.
 */
using TalroDor.Web.Data.Enums;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Web.Data.Models.Achievements
{
    public class GeneralDiscountDoubleCheck : ReservationAchievement
    {
        public GeneralDiscountDoubleCheck(SessionMode sessionMode) : base(AchievementType.DiscountDoubleCheck, AchievementCategoryType.General, DisplayResources.GeneralDiscountDoubleCheckDescription, 10, null, sessionMode)
        { }

        public override bool CheckComplete(ReservationAchievementTransportModel value, GameModeType gameMode)
        {
            // Both conditions must hold, so a quantity of 12 booked under another player's
            // transaction does not count.
            return value.TransactionOwnerId == value.PlayerId && value.ReservationQuantity >= 10;
        }
    }
}
